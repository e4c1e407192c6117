/*
 * Declares enums for log severity, operating system kind, layout show statistics, shutdown versus
 * restart, request authentication modes, and graded frame-rate and bit-rate settings.
 */
using System;
using System.Xml.Serialization;

namespace EventManagementUtil.XMLLib.Objects
{
    public enum EMLogLevel
    {
        /// <summary>
        /// Numbers ascend with severity, so a numeric comparison orders the levels.
        /// </summary>
        LOG_LEVEL_DEBUG = 0,
        LOG_LEVEL_WARNING = 1,
        LOG_LEVEL_ERROR = 2
    }

    public enum EMOSType
    {

        Unknown = 0,
        WindowsXp32 = 1,
        Windows2003ORWindowsXP64 = 2,
        WindowsVistaAndAbove = 3
    }

    public enum ZENMETROLayoutShowStatsType
    {
        NONE = 0,
        SHOW_START = 1,
        SHOW_END = 2
    }


    public enum EMOperation
    {
        EM_OP_SHUT_DOWN, EM_OP_RE_START
    }

    /// <summary>   Type the various Authentication modes for EM service    </summary>
    public enum ZENMETRORequestAuthenticationModes
    {
        None = 0,
        WindowsAutheticationMode = 1,
        ZENMETROAuthenticationMode = 2

    }

    public enum EMFPS
    {
        /// <summary>
        /// Lower numbers mean a higher rate: MAXIMUM is 0 and MINIMUM is 5.
        /// </summary>
        MAXIMUM = 0,
        VERY_HIGH = 1,
        HIGH = 2,
        AVERAGE = 3,
        LOW = 4,
        MINIMUM = 5,
    };

    public enum EMBPS
    {
        MAXIMUM = 0,
        VERY_HIGH = 1,
        HIGH = 2,
        ABOVE_AVERAGE = 3,
        AVERAGE = 4,
        BELOW_AVERAGE = 5,
        LOW = 6,
        VERY_LOW = 7,
        MINIMUM = 8,
        /// <summary>
        /// DEFAULT is 9, past MINIMUM at 8, so a numeric comparison would rank it below the lowest
        /// rate.
        /// </summary>
        DEFAULT = 9
    };
}
