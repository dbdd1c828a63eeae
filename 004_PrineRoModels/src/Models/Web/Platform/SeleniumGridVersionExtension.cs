namespace PrineRo.Models.Models.Web.Platform
{
    public static class SeleniumGridVersionExtension
    {
        /// <summary>
        /// Looser than Equals: the comparison ignores case and compares Name followed by Number as
        /// one string. So ("Grid", "3") matches ("grid3", null).
        /// </summary>
        public static bool Compare(this SeleniumGridVersion me, SeleniumGridVersion version)
        {
            // Two null versions match.
            if (me == null && version == null)
            {
                return true;
            }

            // Two versions with every part empty match.
            if (string.IsNullOrEmpty(me.Name) && string.IsNullOrEmpty(version?.Name) && string.IsNullOrEmpty(me.Number) && string.IsNullOrEmpty(version?.Number))
            {
                return true;
            }

            // An empty version never matches a version that has any part set.
            if (string.IsNullOrEmpty(me.Name) && string.IsNullOrEmpty(me.Number) && (!string.IsNullOrEmpty(version?.Name) || !string.IsNullOrEmpty(version?.Number)))
            {
                return false;
            }

            var meJoined = (me.Name + me.Number).ToLower();
            var versionJoined = (version?.Name + version?.Number).ToLower();

            return meJoined.Equals(versionJoined);
        }
    }
}
