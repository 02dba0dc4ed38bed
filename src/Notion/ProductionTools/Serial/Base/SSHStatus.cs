/*
 * Two enums for SSH and USB mode states, with -1 for an unknown value.
 */
namespace Notion.ProductionTools.Serial.Base
{
    public enum SSHStatus
    {
        UnKnown = -1,
        Off = 0,
        On = 1
    }

    public enum USBModeType
    {
        UnKnown = -1,
        Calibration = 0,
        Engineering = 1,
        Linux = 4,
        Windows =5
    }

}
