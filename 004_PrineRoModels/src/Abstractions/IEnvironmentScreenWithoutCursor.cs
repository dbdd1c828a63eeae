using System.Drawing;

namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// A screen whose frames leave out the mouse cursor.
    /// </summary>
    public interface IEnvironmentScreenWithoutCursor:PrineRo.Common.Abstractions.IEnvironmentScreen
    {
        Bitmap Frame { get; }
   
    }
}
