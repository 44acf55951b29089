/*
 * Returns the list that a newly created DoseEstimationDao gives from GetDoseEstimations, with one
 * new DAO per call.
 */
using System.Collections;
using LORVIRA.Wiser.DataAccess;
using LORVIRA.Wiser.DataAccess.Data;
using LORVIRA.Wiser.Logic;

public class ArrayListFactory {
	public static ArrayList CreateList() {
		return new DoseEstimationDao().GetDoseEstimations();
	}
}
