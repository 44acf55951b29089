/*
 * Carries one guide page as an id, name, page number and content. Id and page number are nullable,
 * so a default-constructed entry reports both as null.
 */
using System;

using LORVIRA.Wiser.DataAccess.Data;

public class GuidePageEntry {
	private Nullable<Int32> wmdGuidePageId;

	private string name;

	private Nullable<Int32> pageNumber;

	private string content;

	public Nullable<Int32> WmdGuidePageId {
		get {
			return wmdGuidePageId;
		}
		set {
			wmdGuidePageId = value;
		}
	}

	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}

	public Nullable<Int32> PageNumber {
		get {
			return pageNumber;
		}
		set {
			pageNumber = value;
		}
	}

	public string Content {
		get {
			return content;
		}
		set {
			content = value;
		}
	}

	public GuidePageEntry() { }

	/// <summary>
	/// The parameters are plain ints, so an entry built with this constructor always has a non-null
	/// id and page number.
	/// </summary>
	public GuidePageEntry(int wmdGuidePageId, String name, int pageNumber, String content) {
		this.wmdGuidePageId = wmdGuidePageId;
		this.name = name;
		this.pageNumber = pageNumber;
		this.content = content;
	}
}
