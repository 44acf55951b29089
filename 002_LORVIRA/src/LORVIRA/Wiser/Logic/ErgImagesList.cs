/*
 * Loads one category of images. Setting ErgImageType looks up the type record by the enum value's
 * name and fetches that type's images; Images and Title then expose them. Both are null-based
 * until the setter has run.
 */
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.DataAccess.DAO;
using System.Collections.Generic;

namespace LORVIRA.Wiser.Logic
{
    internal class ErgImagesList
    {
        private ErgImageEnums ergImageTypeValue;
        private ErgImageType ergImageType;
        private List<ErgImage> ergImageList;

        public ErgImageEnums ErgImageType
        {
            set
            {
                ergImageTypeValue = value;

                ergImageType = ImageDAO.FindImageType(value.ToString());
                ergImageList = ImageDAO.FindImages(ergImageType);
            }
            get { return ergImageTypeValue; }
        }

        public System.Collections.Generic.List<LORVIRA.Wiser.DataAccess.Data.ErgImage> Images
        {
            get { return ergImageList; }
        }

        public string Title
        {
            // Doubles each ampersand so Windows Forms text shows a literal "&" instead of treating
            // it as a mnemonic marker.
            get { return ergImageType.Title.Replace("&", "&&"); }
        }
    }
}
