using System;
using System.Collections.Generic;
using PrineRo.Models.Models.Code;

namespace PrineRo.Models.Abstractions
{
    public interface IRuntimeCodeWorker
    {
	    /// <summary>
	    /// Returns a name-to-value map; fields defaults to null and setKeyframeMessageAction
	    /// receives progress messages.
	    /// </summary>
	    Dictionary<string, dynamic> ExecuteCSharpCode(CodeBody sourceCode, double timeoutSeconds, Action<string> setKeyframeMessageAction,
		    Dictionary<string, dynamic> fields = null);
	    /// <summary>
	    /// Stops the code execution that is currently running.
	    /// </summary>
	    void Stop();
    }
}
