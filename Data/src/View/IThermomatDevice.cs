/*
 * Device contract that adds ThermomatSettings to every IDevice member.
 */
using SettingsLib;

namespace Data.View;

public interface IThermomatDevice : IDevice
{
    ThermomatSettings ThermomatSettings { get; set; }
}
