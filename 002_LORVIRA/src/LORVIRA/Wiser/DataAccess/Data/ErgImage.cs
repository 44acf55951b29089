/*
 * Holds one ERG image (placard, rail car or road trailer): its ids, titles, order, size and the
 * guide page it names. The image bytes are read from the database when Image is read.
 */
using System;

namespace LORVIRA.Wiser.DataAccess.Data
{
    /// <summary>
    /// Mutable holder filled one property at a time, since each field has a public setter. Every
    /// getter returns its field except Image, which reaches outside the object and asks
    /// ErgImageRepository.GetImageData for the bytes of the current ErgImageId.
    /// </summary>
    public class ErgImage
    {
        int ergImageId;
        int ergImageTypeId;
        String title;
        String shortTitle;
        int displayOrder;
        ErgGuidePage guidePage;
        int imageWidth;
        int imageHeight;
        int searchValueId;

        public ErgImage()
        {
            // GuidePage starts as a new, empty ErgGuidePage, so it is not null unless a caller
            // sets it to null.
            guidePage = new ErgGuidePage();
        }

        public int ErgImageId
        {
            set { this.ergImageId = value; }
            get { return this.ergImageId; }
        }

        public int ErgImageTypeId
        {
            set { this.ergImageTypeId = value; }
            get { return this.ergImageTypeId; }
        }

        public String Title
        {
            set { this.title = value; }
            get { return this.title; }
        }

        public String ShortTitle
        {
            set { this.shortTitle = value; }
            get { return this.shortTitle; }
        }

        public int DisplayOrder
        {
            set { this.displayOrder = value; }
            get { return this.displayOrder; }
        }

        public ErgGuidePage GuidePage
        {
            set { this.guidePage = value; }
            get { return this.guidePage; }
        }

        /// <summary>
        /// Width and height are stored as set and are not taken from the bytes that Image returns.
        /// </summary>
        public int ImageWidth
        {
            set { this.imageWidth = value; }
            get { return this.imageWidth; }
        }

        public int ImageHeight
        {
            set { this.imageHeight = value; }
            get { return this.imageHeight; }
        }

        public int SearchValueId
        {
            set { this.searchValueId = value; }
            get { return this.searchValueId; }
        }

        public byte[] Image
        {
            // Nothing is cached, so each read calls the repository again; changing ErgImageId
            // before a read fetches the bytes for the new id.
            get { return ErgImageRepository.GetImageData(this.ergImageId); }
        }
    }
}
