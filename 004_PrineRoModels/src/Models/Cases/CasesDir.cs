namespace PrineRo.Models.Models.Cases
{
    using System.Collections.Generic;

    /// <summary>
    /// Plain tree of names, subfolders and cases, with both lists initialised so they are never
    /// null after construction.
    /// </summary>
    public sealed class CasesDir
    {
        public CasesDir ()
        {
            Folders = new List <CasesDir> ();
            Cases = new List <CaseM> ();
        }


        public string Name { get; set; }
        public List <CasesDir> Folders { get; set; }
        public List <CaseM> Cases { get; set; }
    }
}
