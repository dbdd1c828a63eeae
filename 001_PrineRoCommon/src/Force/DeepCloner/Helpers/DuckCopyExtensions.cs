namespace Force.DeepCloner.Helpers
{
    public static class DuckCopyExtensions
    {
        /// <summary>
        /// Copies each public property value of source onto the writable property of the same
        /// name and type on target, and returns target.
        /// </summary>
        public static TTo DuckShallowCopyProperties<TFrom, TTo>(this TFrom source, TTo target)
        {
            foreach (var property in source.GetType().GetProperties())
            {
                var targetProperty = typeof(TTo).GetProperty(property.Name);
                if (property.CanRead && targetProperty != null && targetProperty.CanWrite
                    && targetProperty.PropertyType.IsAssignableFrom(property.PropertyType))
                {
                    targetProperty.SetValue(target, property.GetValue(source));
                }
            }
            return target;
        }
    }
}
