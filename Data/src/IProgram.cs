/*
 * Contract for a program: header values, protection limits, start settings and an indexer over its
 * segments. Save and Update report success through out parameters instead of return values.
 */
using Data.Enums;
using System;

namespace Data
{
    public interface IProgram
    {
        object Id { get; set; }
        int UserId { get; set; }
        string UserName { get; set; }
        string ProgramName { get; set; }
        ProgramType ProgramType { get; set; }
        short Segments { get; set; }
        /// <summary>
        /// Get-only, unlike Segments, so callers can read it but cannot set it through this
        /// interface.
        /// </summary>
        short SegmentsBeforeEdit { get; }
        byte Interval { get; set; }
        byte Cycle { get; set; }
        SettingsLib.SecurityClass ProtectionClass { get; set; }
        short ProtectionUnderTemp { get; set; }
        short ProtectionOverTemp { get; set; }
        StartProgramType StartProgramType { get; set; }
        string StartDelay { get; set; }
        string[] SevenDayWorkTime { get; set; }
        ISegment this[int index] { get; set; }
        DateTime? StartDate { get; set; }

        void Save(out bool IsSaved);
        void Update(out bool IsUpdated);
    }
}
