using System;
using log4net;

namespace LORVIRA.Wiser.GuiElements.Controls.Tools //
{
	/// <summary>
	/// Attribute-only bag for a reference link, so each property serializes as an XML attribute
	/// rather than a child element.
	/// </summary>
	public class ReferenceArgs
	{
		private string mTopicType;
		private string mTopicTitle;
		private string mFileName;
		
		[System.Xml.Serialization.XmlAttribute]
		public string TopicType
		{
			get{return mTopicType;}
			set{mTopicType = value;}
		}
		[System.Xml.Serialization.XmlAttribute]
		public string TopicTitle
		{
			get{return mTopicTitle;}
			set{mTopicTitle = value;}
		}
		
		[System.Xml.Serialization.XmlAttribute]
		public string FileName
		{
			get{return mFileName;}
			set{mFileName = value;}
		}
	}
}
