using System;

namespace Calvanix.Models.Models.Activation
{
    public class UserShortDescriptionModel
    {
        /// <summary>
        /// Fixed after construction; a null title or description is stored as given.
        /// </summary>
        public UserShortDescriptionModel(Guid id, string title, string description)
        {
            Id = id;
            Title = title;
            Description = description;
        }

        public Guid Id { get; }

        public string Title { get; }

        public string Description { get; }
    }
}
