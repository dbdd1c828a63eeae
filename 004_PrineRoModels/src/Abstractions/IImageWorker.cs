using PrineRo.Models.Actions.InputModels;
using PrineRo.Models.Actions.Results;
using System.Drawing;
using System.Threading;

namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// Searches screenshots for images, text and numbers; only the image search takes a
    /// cancellation token.
    /// </summary>
    public interface IImageWorker
    {

		RangeResultCollection FindImageInImage(Bitmap toSearchIn, FindImageModel model, CancellationToken token);
		RangeResultCollection FindTextInImage(Bitmap toSearchIn, FindTextModel model);
		RangeTextResultCollection GetTextInImage(Bitmap toSearchIn, GetTextModel model);
		RangeNumberResultCollection GetNumberInImage(Bitmap toSearchIn, GetNumberModel model);
    }
}
