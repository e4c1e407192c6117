using System;
using System.IO;
using CMEMServerLib;
using EventManagementUtil.XMLLib.Objects;

namespace CMEMServer
{
    /// <summary>
    /// The display server's start: loads EmSettings.xml from the working directory (writing the
    /// defaults first when it is missing) and listens on the settings' port until stopped.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            if (!File.Exists(EMServerSettings.SETTINGS_FILE))
            {
                EMServerSettings.SaveServerSettings(new EMServerSettings());
            }
            EMServerSettings settings = EMServerSettings.LoadServerSettings();
            CMEMManager manager = new CMEMManager(settings);
            manager.Port = settings.Port;
            Console.WriteLine("CMEMServer listening on http://127.0.0.1:{0}/", settings.Port);
            manager.StartListening();
        }
    }
}
