using PrineRo.Models.Models.LDataTypes.Generic;
using Newtonsoft.Json;
using System;

namespace PrineRo.Models.Models.LDataTypes
{
    public partial class LFile : LSignal<System.Guid>, IComparable<LFile>
    {
        private string _fileName;
        private string extension;

        public string FileName
        {
            get { return _fileName; }
            set { SetValue(ref _fileName, value); }
        }

        public string Extension
        {
            get { return extension; }
            set { SetValue(ref extension, value); }
        }

        /// <summary>
        /// For example, FileName "report" and Extension "pdf" give "report.pdf". A null Extension
        /// gives "report.", with a trailing dot.
        /// </summary>
        [JsonIgnore]
        public string FullFileName => FileName + "." + Extension;

        /// <summary>
        /// The signal's Value is the file Id; an empty Id means no file.
        /// </summary>
        public override bool IsDefault => Value == Guid.Empty;

        #region Methods

        private LFile() : base() { }

        public LFile(System.Guid FileId, string _fileName, string extension) : base(FileId)
        {
            FileName = _fileName;
            Extension = extension;
        }


        /// <summary>
        /// Null sorts before this value. Anything that is not an LSignal, or not a file signal,
        /// throws ArgumentException.
        /// </summary>
        public override int CompareTo(object value)
        {
            if (value == null)
            {
                return 1;
            }

            var lSignal = value as LSignal;
            if (lSignal == null)
            {
                throw new ArgumentException(
                    $"Comparable value must be inherited from LSignal");
            }

            var valueAsLFile = lSignal.AsLFile;
            if (valueAsLFile == null)
            {
                throw new ArgumentException(
                    $"Comparable value must be LFile");
            }

            return CompareTo(valueAsLFile);
        }

        public int CompareTo(LFile other)
        {
            return other.Value.CompareTo(Value);
        }

        #endregion Methods
    }
}
