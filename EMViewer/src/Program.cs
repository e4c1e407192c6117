/*
 * Launches a Windows Forms viewer window, choosing its constructor and display flags from the
 * command-line arguments, and declares a three-value priority enum. Main runs at most one form: no
 * arguments opens a default viewer, one argument is passed as a file name, and two arguments pair
 * a file name with a mode keyword.
 */
using System;
using System.Windows.Forms;

namespace EMViewer
{
    public enum HTMLViewerContentPriority
    {
        FIRST  = 0,
        SECOND = 1,
        THIRD  = 2
    }

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // A null array exits before any window setup.
            if (args == null)
                return;

            // Both calls must come before the first form is created, because
            // SetCompatibleTextRenderingDefault throws once any window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (args.Length == 0)
            {
                FormEmHtmlViewer viewer = new FormEmHtmlViewer();
                Application.Run(viewer);
            }

            // A single argument is passed with false as the second constructor argument, while
            // every two-argument mode passes true.
            if (args.Length == 1)
            {
                FormEmHtmlViewer viewer = new FormEmHtmlViewer(args[0],false);//file name only
                Application.Run(viewer);
                
            }

            if (args.Length == 2)
            {
                // Keywords are matched case-sensitively; an unrecognized keyword, or more than two
                // arguments, exits without opening any window.
                switch(args[1])
                {
                    case "Client":
                        {
                            FormEmHtmlViewer viewer = new FormEmHtmlViewer(args[0], true);//file name with Client argument
                            Application.Run(viewer);
                            break;
                        }
                    case "ClientF":
                        {
                            FormEmHtmlViewer viewer = new FormEmHtmlViewer(args[0],true);
                            // The flag is set after construction but before Application.Run shows
                            // the form.
                            viewer.FullScreen = true;
                            Application.Run(viewer);
                            break;
                        }
                    case "MultipleLayoutPreview":
                        {
                            FormEmHtmlViewer viewer = new FormEmHtmlViewer(args[0], true);//file name with MultipleLayoutPreview argument
                            viewer.ShowMultipleLayoutPreview = true;
                            Application.Run(viewer);
                            break;
                        }
                    case "MultipleLayoutPreviewF":
                        {
                            FormEmHtmlViewer viewer = new FormEmHtmlViewer(args[0], true);//file name with MultipleLayoutPreview argument
                            viewer.ShowMultipleLayoutPreview = true;
                            viewer.FullScreen = true;
                            Application.Run(viewer);
                            break;
                        }
                    default:
                        break;
                }
            }
        }
    }
}
