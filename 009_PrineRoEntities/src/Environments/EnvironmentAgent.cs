using System;

namespace PrineRo.Entities.Environments
{
    public class EnvironmentAgent : EnvironmentInfo
    {
        public string HostName { get; set; }

        public string Password { get; set; }

        public Guid PasswordHash { get; set; }
    }
}
