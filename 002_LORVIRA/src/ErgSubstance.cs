/*
 * HazardRecord holds the distance and protection data for one hazard entry, and MaterialRecord
 * adds a name, UN number and material id to it. The getters for Note, the four ProtectionSettings
 * and TihGases never return null: Note falls back to an empty string, and the others create and
 * keep an empty object the first time they are read. Callers such as SummaryFormatter can
 * therefore read TihGases.Count without a null check.
 */
using System;
using System.Collections.Generic;

using LORVIRA.Wiser.DataAccess.Data;

public class HazardRecord {
	private int erg_tiipad_distances_id;

	private String note;

	private ProtectionSettings smallDistanceMeter;

	private ProtectionSettings largeDistanceMeter;

	private ProtectionSettings smallDistance;

	private ProtectionSettings largeDistance;

	private Int32 is_water_reactive;

	private List<HazardMaterial> tihGases;

	public HazardRecord() { }

	public int ErgTiipadDistancesId {
		get {
			return erg_tiipad_distances_id;
		}
		set {
			erg_tiipad_distances_id = value;
		}
	}

	public string Note {
		get {
			// A null note is stored as set but read back as "". Callers cannot tell a null note
			// from an empty one.
			if (note == null) {
				return "";
			}

			return note;
		}
		set {
			note = value;
		}
	}

	public ProtectionSettings SmallDistanceMeter {
		get {
			// Reading this getter changes state: the first read stores a new ProtectionSettings.
			// Setting the property to null makes the next read create a fresh one.
			if (smallDistanceMeter == null) {
				smallDistanceMeter = new ProtectionSettings();
			}
			return smallDistanceMeter;
		}
		set {
			smallDistanceMeter = value;
		}
	}

	public ProtectionSettings LargeDistanceMeter {
		get {
			if (largeDistanceMeter == null) {
				largeDistanceMeter = new ProtectionSettings();
			}
			return largeDistanceMeter;
		}
		set {
			largeDistanceMeter = value;
		}
	}

	public ProtectionSettings SmallDistance {
		get {
			if (smallDistance == null) {
				smallDistance = new ProtectionSettings();
			}
			return smallDistance;
		}
		set {
			smallDistance = value;
		}
	}

	public ProtectionSettings LargeDistance {
		get {
			if (largeDistance == null) {
				largeDistance = new ProtectionSettings();
			}
			return largeDistance;
		}
		set {
			largeDistance = value;
		}
	}

	public int IsWaterReactive {
		get {
			return is_water_reactive;
		}
		set {
			is_water_reactive = value;
		}
	}

	public List<HazardMaterial> TihGases {
		get {
			// The list is created on first read and then shared by reference, so items callers add
			// to it stay on this record.
			if (tihGases == null) {
				tihGases = new List<HazardMaterial>();
			}
			return tihGases;
		}
		set {
			tihGases = value;
		}
	}
}

public class MaterialRecord : HazardRecord {
	private string name;

	private int unNumber;

	private int materialId;

	public MaterialRecord() { }

	/// <summary>
	/// The hazard fields set by the base class keep their defaults here, so the lazy getters still
	/// supply empty objects.
	/// </summary>
	public MaterialRecord(String name, int unNumber, int materialId) {
		this.name = name;
		this.unNumber = unNumber;
		this.materialId = materialId;
	}

	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}

	public int UnNumber {
		get {
			return unNumber;
		}
		set {
			unNumber = value;
		}
	}

	public int MaterialId {
		get {
			return materialId;
		}
		set {
			materialId = value;
		}
	}
}
