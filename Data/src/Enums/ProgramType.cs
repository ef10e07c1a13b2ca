/*
 * Program kinds with explicit values, so reordering members keeps their numbers;
 * SimpleWithTemperaturePriority is 0, the default of an unset field.
 */
namespace Data.Enums;

public enum ProgramType
{
    SimpleWithTemperaturePriority = 0,
    SimpleWithTimePriority = 1,
    AdvancedWithTemperaturePriority = 2,
    AdvancedWithTimePriority = 4,
    FastRegulator = 8,
    SawtoothUpCooling = 16,
    SawtoothDownCooling = 32
}
