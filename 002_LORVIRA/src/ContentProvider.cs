/*
 * Base for element providers that build HTML content for one substance and element category;
 * subclasses supply GetContent.
 */
using System;
using System.Collections.Generic;
using LORVIRA.Wiser.DataAccess.Data;
using System.Collections;
using LORVIRA.Wiser.Logic.Providers;

public abstract class ContentProvider : ElementProvider
{
    public abstract IHtmlContent GetContent(Substance substance,
                             int elementCatId, bool forcePda);

    /// <summary>
    /// Not virtual, so every subclass inherits this rejection of events.
    /// </summary>
    public IHtmlContent handleContentEvent(Substance substance, int elementCatId, bool forcePda, string evtName, IDictionary<string, string> evtArgs)
    {
      throw new InvalidOperationException("This provider doesn't handle events.");
    }
}
