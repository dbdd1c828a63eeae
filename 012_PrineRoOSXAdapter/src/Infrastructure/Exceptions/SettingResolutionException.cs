using System;

using PrineRo.Common.BusinessEntities;

namespace PrineRo.OSX.Adapter.Infrastructure.Exceptions
{
    /// <summary>
    /// Carries the resolution that could not be applied.
    /// </summary>
    internal sealed class SettingResolutionException : Exception
    {
        public Resolution Resolution { get; }

        public SettingResolutionException(Resolution resolution)
        {
            Resolution = resolution;
        }
    }
}
