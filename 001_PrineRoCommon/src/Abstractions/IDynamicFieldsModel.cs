using System.ComponentModel;


namespace PrineRo.Common.Abstractions
{
    /// <summary>
    /// Supplies the named dynamic values that GetRuntimeCopy methods resolve from.
    /// </summary>
    public interface IDynamicFieldsModel
    {         
        string Title { get; set; }

        string DefaultValue { get; set; }        
    }
}
