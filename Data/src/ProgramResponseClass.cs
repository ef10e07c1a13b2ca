/*
 * Carries a ProgramResponse value together with a list of program id and name pairs. ProgramValue
 * is a struct, so changing Id or Name on a copy taken from the list does not change the stored
 * entry. ProgramsList stays null until it is assigned.
 */
using System.Collections.Generic;
using Data.Enums;
using Data.View;

namespace Data
{
    public class ProgramResponseClass : IProgramResponse
    {
        private ProgramResponse _response;
        private IList<ProgramValue> _programsList;
        public ProgramResponse Response
        {
            get { return _response; }
            set { _response = value; }
        }

        public IList<ProgramValue> ProgramsList
        {
            get { return _programsList; }
            set { _programsList = value; }
        }
    }

    public struct ProgramValue
    {
        private int _id;
        private string _name;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
