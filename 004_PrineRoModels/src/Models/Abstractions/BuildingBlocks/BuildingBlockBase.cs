using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.FlowProperties;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace PrineRo.Models.Models.Abstractions.BuildingBlocks
{
    /// <summary>
    /// Base for flowchart blocks: title, layout, flow properties and an optional parent block.
    /// </summary>
    public abstract class BuildingBlockBase :
        AssetM,
        IBuildingBlockM
    {
        #region Methods
        protected abstract void OnInitialize();
        public abstract IBuildingBlockM Copy(DateTime time);

        protected BuildingBlockBase()
        { }
        /// <summary>
        /// Sets up an empty property list and the default position but does not call OnInitialize.
        /// </summary>
        protected BuildingBlockBase(string title)
        {
            Title = title;
            FlowProperties = new List<IFlowPropertyM>();
            Position = new Point(10, 10);
        }

        /// <summary>
        /// Discards any existing properties and resets Position before OnInitialize. A second call
        /// therefore rebuilds the properties from scratch.
        /// </summary>
        public void Initialize()
        {
            FlowProperties = new List<IFlowPropertyM>();
            Position = new Point(10, 10);
            OnInitialize();
        }

        /// <summary>
        /// Null entries are skipped. FlowProperties must already exist (set by Initialize or the
        /// title constructor), or this throws.
        /// </summary>
        public void AddFlowProperties(params IFlowPropertyM[] properties)
        {
            FlowProperties.AddRange(properties.Where(c => c != null));
        }

        /// <summary>
        /// Returns the first property of type T and throws ArgumentException instead of returning
        /// null.
        /// </summary>
        public T GetFlowProperty<T>()
            where T : IFlowPropertyM
        {
            var flowProperty =
                FlowProperties.OfType<T>().FirstOrDefault();
            if (flowProperty == null)
            {
                throw new ArgumentException($"Could not locate a FlowProperty of type {typeof(T)}");
            }

            return flowProperty;
        }

        /// <summary>
        /// Copies metadata and layout only, under a new Id with both timestamps set to time.
        /// FlowProperties and the search cache are not copied.
        /// </summary>
        protected T CopyBB<T>(DateTime time)
            where T : BuildingBlockBase, new()
        {
            T copy = new T();
            copy.Id = Guid.NewGuid();
            copy.Title = Title;
            copy.Description = Description;
            copy.CreatedAt = time;
            copy.ModifiedAt = time;
            copy.Position = Position;
            copy.IsObsolete = IsObsolete;
            copy.Height = Height;
            copy.Width = Width;
            copy.IsExpanded = IsExpanded;
            copy.ParentBlockId = ParentBlockId;


            return copy;
        }
        #endregion Methods

        #region Properties

        public Point Position { get; set; }
        /// <summary>
        /// Built on first read and cached. Later Title changes are not reflected.
        /// </summary>
        [JsonIgnore]
        public virtual IEnumerable<string> SearchBy =>
            searchBy ?? (searchBy = new List<string> {Title});
        private List<string> searchBy;
        public List<IFlowPropertyM> FlowProperties { get; set; }
        [DefaultValue(false)]
        public bool IsObsolete { get; set; }

        public double Height { get; set; }
        public double Width { get; set; }

        [DefaultValue(false)]
        public bool IsExpanded { get; set; }
        [DefaultValue(null)]
        public Guid? ParentBlockId { get; set; }

        #endregion Properties
    }
}
