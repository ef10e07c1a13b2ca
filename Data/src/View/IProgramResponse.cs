/*
 * Result contract for program operations: a ProgramResponse code plus the list of ProgramValue
 * entries it returns.
 */
using Data.Enums;
using System.Collections.Generic;

namespace Data.View;

public interface IProgramResponse
{
    ProgramResponse Response { get; set; }

    IList<ProgramValue> ProgramsList { get; set; }
}
