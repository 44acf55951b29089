/*
 * Data holder pairing a material name with its UN number and material id, set through the
 * constructor or the properties; it extends ErgDistance.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
    public class Tiipad :ErgDistance
    {
        public Tiipad()
        {
        }

        /// <summary>
        /// The parameterless constructor leaves the name null and both numbers at 0 until the
        /// properties are set.
        /// </summary>
        public Tiipad(string name, int unNumber, int materialId)
        {
            this.name = name;

            this.unNumber = unNumber;
            
            this.materialId = materialId;
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }        

        public int UnNumber
        {
            get
            {
                return unNumber;
            }

            set
            {
                unNumber = value;
            }
        }       

        public int MaterialId
        {
            get
            {
                return materialId;
            }

            set
            {
                materialId = value;
            }
        }    

        private string name;

        private int unNumber;

        private int materialId;
    }
}
