/*
 * Integer-backed enumerations for communication visual states, text box input masks, differential
 * gear layouts, angle-drive variants and status icons, each member with an explicit value starting
 * at zero.
 */
using System;

namespace DorveLia
{
    #region CommunicationVisualStates

    public enum CommunicationVisualStates : int
    {
        Idle = 0,
        CommunicationSearch = 1,
        Upload = 2,
        Download = 3,
        Error = 4
    }

    #endregion

    #region TextBoxMask

    public enum TextBoxMaskType : int
    {
        Any = 0,
        Integer = 1,
        Decimal = 2
    }

    #endregion


    #region Differential

    public enum DIWADifferential : int
    {
        /// <summary>
        /// Each member carries Description text, so code that reads the attribute gets, for
        /// example, "3 gears" for value 2 instead of the identifier.
        /// </summary>
        [System.ComponentModel.Description("4 gears Diff 3")]
        gears_4_diff3 = 0,
        [System.ComponentModel.Description("4 gears Diff 4")]
        gears_4_diff4 = 1,
        [System.ComponentModel.Description("3 gears")]
        gears_3 = 2
    }
    #endregion

    #region Angle Drive

    public enum DIWAWinkelTrieb : int
    {
        /// <summary>
        /// Values run 0 to 13 without gaps, while the W-numbers jump from 22 to 50 and skip 55, so
        /// a value cannot be computed from its W-number.
        /// </summary>
        no_angle_drive = 0,
        W16 = 1,
        W17 = 2,
        W18 = 3,
        W19 = 4,
        W20 = 5,
        W21 = 6,
        W22 = 7,
        W50 = 8,
        W51 = 9,
        W52 = 10,
        W53 = 11,
        W54 = 12,
        W56 = 13
    }
    #endregion


    #region StateIcons

    public enum StateIcons : int
    {
        Idle = 0,
        Info = 1,
        Running = 2,
        OK = 3,
        Error = 4
    }

    #endregion
}
