using System;

namespace PrineRo.Entities.Licensing
{
    public class UserShortInfo
    {
        public Guid Id { get; set; }

        public string Title { get; set; }
    }
}
