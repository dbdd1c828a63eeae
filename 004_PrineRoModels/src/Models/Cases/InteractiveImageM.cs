using System;
using System.Windows;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.Cases
{
	public class InteractiveImageM : InteractiveImageHierarchyItemM, IProjectAsset
	{
		public InteractiveImageM()
		{
		}

        public Point ClickPoint { get; set; }

        public string GetImagePath() => this.GetPathOld();

        /// <summary>
        /// The copy gets a new id and fresh timestamps and is not attached to any parent.
        /// </summary>
        public InteractiveImageM Copy()
		{
			var now = DateTime.UtcNow;
			return new InteractiveImageM
			{
				CreatedAt = now,
				Id = Guid.NewGuid(),
				Description = Description,
				ModifiedAt = now,
				Title = Title,
				ClickPoint = ClickPoint
			};
		}

        /// <summary>
        /// Only the Id changes; all other fields stay.
        /// </summary>
        public void Reset() => Id = Guid.NewGuid();
    }
}
