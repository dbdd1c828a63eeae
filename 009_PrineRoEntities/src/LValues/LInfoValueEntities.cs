using System;
using System.Collections.Generic;

namespace PrineRo.Entities.LValues
{
    /// <summary>
    /// A value that refers to an asset (file, image, element, collection) by its id.
    /// </summary>
    public class LInfoValueEntity : LValueEntity<Guid>
    {
    }

    public class LFileEntity : LInfoValueEntity
    {
    }

    public class LWebElementEntity : LInfoValueEntity
    {
    }

    public class LImageEntity : LInfoValueEntity
    {
        public double ClickPositionX { get; set; }

        public double ClickPositionY { get; set; }
    }

    public class LDesktopElementEntity : LInfoValueEntity
    {
        public double ClickPositionX { get; set; }

        public double ClickPositionY { get; set; }
    }

    public class LCollectionEntity : LInfoValueEntity
    {
    }

    /// <summary>
    /// A collection value; Items are stored in their own table.
    /// </summary>
    public class LImageCollectionEntity : LCollectionEntity
    {
        public List<LImageCollectionItemEntity> Items { get; set; }
    }

    /// <summary>
    /// One item of a collection value; CollectionId is the id of the owning collection value.
    /// </summary>
    public class LCollectionItemEntity : LInfoValueEntity
    {
        public Guid CollectionId { get; set; }
    }

    public class LWebCollectionItemEntity : LCollectionItemEntity
    {
    }

    public class LDesktopCollectionItemEntity : LCollectionItemEntity
    {
    }

    public class LImageCollectionItemEntity : LCollectionItemEntity
    {
        public double ClickPositionX { get; set; }

        public double ClickPositionY { get; set; }
    }
}
