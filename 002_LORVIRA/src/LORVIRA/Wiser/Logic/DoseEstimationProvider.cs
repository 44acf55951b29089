/*
 * Static entry point that creates a new DoseEstimationDAO on each call and returns its
 * estimations.
 */
using LORVIRA.Wiser.DataAccess.DAO;
using System.Collections;

namespace LORVIRA.Wiser.Logic
{
	public class DoseEstimationProvider
	{
		public static ArrayList RetrieveEstimations()
		{
			DoseEstimationDAO doseDAO = new DoseEstimationDAO();
			return doseDAO.RetrieveEstimations();
		}
	}
}
