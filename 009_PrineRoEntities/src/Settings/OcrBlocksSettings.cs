using System;
using System.Collections.Generic;
using PrineRo.Common.BusinessEntites;

namespace PrineRo.Entities.Settings
{
    /// <summary>
    /// Sets the OCR engine of the OCR blocks of all flows except the locked ones.
    /// </summary>
    public class OcrBlocksSettings
    {
        public OcrEngine OcrEngineMode { get; set; }

        public List<Guid> LockedFlowActors { get; set; }
    }
}
