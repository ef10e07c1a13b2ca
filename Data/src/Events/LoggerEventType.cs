/*
 * Logged event codes as explicit ints; the numbering has gaps (3, 6 to 8), so codes are not
 * consecutive.
 */
namespace Data.Events;

public enum LoggerEventType : int
{
    EV_DEVICE_ON = 1,
    EV_DEVICE_OFF = 2,

    EV_OPEN_DOOR = 4,
    EV_CLOSE_DOOR = 5,

    EV_PROGRAM_RUN = 9,
    EV_PROGRAM_STOP = 10,
    EV_PROGRAM_END = 11,
    EV_PROGRAM_RESTART = 12,

    EV_PROT_HI = 13,
    EV_PROT_LO = 14,

    EV_TEMP_HI = 15,
    EV_TEMP_LO = 16
}
