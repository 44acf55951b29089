/*
 * Carries a navigation request: the target view, plus a material or a guide page for views that
 * need one. Each constructor sets the view and at most one payload, leaving the other null, and
 * the properties only read them back.
 */
using System;
using LORVIRA.Wiser.DataAccess.Data;

public class NavigationEventArgs : EventArgs
{
    private NavigationViewEnums link;
    private ErgGuidePage guidePage;
    private HazardMaterial ergMaterial;
	
    public NavigationEventArgs(NavigationViewEnums link)
    {
        this.link = link;
    }
    /// <summary>
    /// MaterialSearchControl uses this form with GUIDE_LINE when a material row is chosen.
    /// </summary>
    public NavigationEventArgs(NavigationViewEnums link, HazardMaterial ergMaterial)
    {
        this.link = link;
        this.ergMaterial = ergMaterial;
    }
    public NavigationEventArgs(NavigationViewEnums link, ErgGuidePage guidePage)
    {
        this.link = link;
        this.guidePage = guidePage;
    }

    public NavigationViewEnums Link
    {
        get
        {
            return this.link;
        }
    }
    public ErgGuidePage GuidePage
    {
        get
        {
            return this.guidePage;
        }
    }
    public HazardMaterial ErgMaterial
    {
        get
        {
            return this.ergMaterial;
        }
    }
}
