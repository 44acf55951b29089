/*
 * Serves as the base for stores that keep their values in an XML file. The constructor loads the
 * file into xmlDoc, first creating it with an XML declaration and an empty root element if it does
 * not exist. Save writes the whole document back to the same file. Subclasses define how values
 * are added, read, listed and deleted. Failures in loading or saving surface as ChartException.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

public abstract class XmlStore
{
    protected static string XML = "xml";
    protected static string XML_VERSION = "version='1.0' encoding='UTF-8'";

    protected string file;
    protected XmlDocument xmlDoc = new XmlDocument();

    protected abstract void AddValue(object node);
    protected abstract object GetValue(string key);
    protected abstract ArrayList GetValues();
    protected abstract void DeleteValue(string key);

    public XmlStore(string fileName, string rootNode)
    {
        file = fileName;
        try
        {
            xmlDoc = new XmlDocument();
            // Turns off resolution of external resources, such as DTDs, while loading.
            xmlDoc.XmlResolver = null;
            if (File.Exists(file))
            {
                xmlDoc.Load(file);
            }
            else
            {
                XmlTextWriter writer = new XmlTextWriter(file, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteProcessingInstruction(XML, XML_VERSION);
                writer.WriteStartElement(rootNode);
                // Closing the writer flushes the new file so that the Load that follows reads a
                // complete document.
                writer.Close();
                xmlDoc.Load(file);
            }
        }
        catch (Exception e)
        {
            throw new ChartException("Error retrieving XML file data!", e);
        }
    }

    public void Save()
    {
        try
        {
            xmlDoc.Save(file);
        }
        catch (Exception e)
        {
            throw new ChartException("Error saving file " + file, e);
        }
    }
}
