namespace Data.Dictionary
{
    /// <summary>
    /// Program type ids of the program type choice list.
    /// </summary>
    public static class ProgramType
    {
        public const int ElectricalEquipment = 0;
        public const int DistrictHeatingMeter = 1;
        public const int ElectricalEquipmentInProject = 2;
        public const int DistrictHeatingMeterInProject = 3;
    }
}
