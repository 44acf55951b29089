using System.Collections.Generic;

namespace LORVIRA.Wiser.Logic.Providers
{
    /// <summary>
    /// Gives the HTML content of one element category of a substance. The content event variant
    /// also takes an event name and string arguments, and returns the content to show after that
    /// event.
    /// </summary>
    public interface ElementProvider
    {
        /// <summary>
        /// Gets the content.
        /// </summary>
        /// <param name="substance">The substance.</param>
        /// <param name="elementCatId">The element cat id.</param>
        /// <param name="forcePda">if set to <c>true</c> [force PDA].</param>
        /// <returns></returns>
        IHtmlContent GetContent(DataAccess.Data.Substance substance, int elementCatId, bool forcePda);
        /// <summary>
        /// Handles the content event.
        /// </summary>
        /// <param name="substance">The substance.</param>
        /// <param name="elementCatId">The element cat id.</param>
        /// <param name="forcePda">if set to <c>true</c> [force PDA].</param>
        /// <param name="evtName">Name of the EVT.</param>
        /// <param name="evtArgs">The evt args.</param>
        /// <returns></returns>
        IHtmlContent handleContentEvent(DataAccess.Data.Substance substance, int elementCatId, bool forcePda, string evtName, System.Collections.Generic.IDictionary<string, string> evtArgs);
    }
}
