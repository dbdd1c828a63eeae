using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Assets;
using Newtonsoft.Json;
using System;
using System.IO;

namespace PrineRo.Models.Models.DataFiles
{
    public class DataFileM : DataFileHierarchyItemM, IProjectAsset
    {
        public DataFileM() { }

        [JsonIgnore]
        public byte[] Raw { get; set; }

        [JsonIgnore]
        public string Extension => Path.GetExtension(Title);

        [JsonIgnore]
        public string FileName => Path.GetFileNameWithoutExtension(Title);

        /// <summary>
        /// Backslash-separated folder path of the file, without the file name and without the root
        /// folder. Example: file in root/A/B gives "A\B\"; a file directly under the root gives "".
        /// </summary>
        public string GetDataFilePath()
        {
            string folderPath = string.Empty;
            for (var iter = ParentModel; iter?.ParentModel != null; iter = iter.ParentModel)
            {
                folderPath = $"{iter.Title}\\{folderPath}";
            }

            return folderPath;
        }

        /// <summary>
        /// Gives the file a new identity, e.g. so a copy does not share the Id of its source.
        /// </summary>
        public void Reset()
        {
            Id = Guid.NewGuid();
        }
    }

    public abstract class DataFileHierarchyItemM : AssetM
    {
        [JsonIgnore]
        public DataFileHierarchyItemM ParentModel { get; set; }

        protected DataFileHierarchyItemM() { }
    }
}
