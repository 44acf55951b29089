/*
 * Event data for a navigation request: the view to go to, plus either an ERG material or a guide
 * page, depending on which constructor was used. The one not passed stays null, so a handler
 * reading the other property gets null.
 */
using System;
using LORVIRA.Wiser.DataAccess.Data;

namespace LORVIRA.Wiser.GUI.ERG.Controls
{
	public class NavEventArgs : System.EventArgs
	{
		private NavigationViewEnums link;
		private ErgGuidePage guidePage;
		private ErgMaterial ergMaterial;

		public NavEventArgs(NavigationViewEnums link)
		{
			this.link=link;
		}


        public NavEventArgs(NavigationViewEnums link, ErgMaterial ergMaterial) {
            this.link = link;
            this.ergMaterial = ergMaterial;
        }

        public NavEventArgs(NavigationViewEnums link, ErgGuidePage guidePage) {
            this.link = link;
            this.guidePage = guidePage;
        }

		public NavigationViewEnums Link
		{
			get {return link;}
		}

		public ErgGuidePage GuidePage
		{
			get {return guidePage;}
		}

		public ErgMaterial ErgMaterial
		{
			get{return ergMaterial;}
		}
	}
}
