/*
 * Base for DAOs that keep their data in a small XML file. The constructor loads the file; when the
 * file is absent, it first writes one containing only an XML declaration and an empty root
 * element. Subclasses change xmlDoc in memory through their add, get, list and delete methods, and
 * call Save to write it back.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text;
using LORVIRA.Wiser.DataAccess.Util;

namespace LORVIRA.Wiser.DataAccess.DAO
{
    public abstract class XmlDAO
    {
        protected string file;
        /// <summary>
        /// The constructor replaces this document with a fresh one before loading.
        /// </summary>
        protected XmlDocument xmlDoc = new XmlDocument();
        protected static string XML = "xml";
        protected static string XML_VERSION = "version='1.0' encoding='UTF-8'";
		
        protected abstract void AddValue( Object node );
		
        protected abstract Object GetValue( string key );
		
        protected abstract ArrayList GetValues();
		
        protected abstract void DeleteValue( string key );
		
        public XmlDAO( String fileName, String rootNode )
        {
            file = fileName;
			
            try 
            {
                xmlDoc = new XmlDocument();
                if( File.Exists( file ) ) 
                {
                    xmlDoc.Load( file );
                } 
                else 
                {
                    XmlTextWriter textWriter 
                        = new XmlTextWriter ( file, Encoding.UTF8 );

                    textWriter.Formatting = Formatting.Indented;
                    // Writes the declaration with version 1.0 and UTF-8 encoding, followed by the
                    // empty root element.
                    textWriter.WriteProcessingInstruction( XML,XML_VERSION );
                    textWriter.WriteStartElement( rootNode ); 
                    textWriter.Close( );
                    // Reloads the file just written so the in-memory document matches what is on
                    // disk.
                    xmlDoc.Load( file );
                }
            }
            catch( Exception e ) 
            {
                // Any failure, including malformed XML in an existing file, comes out as a
                // DataAccessException wrapping the cause.
                throw( new DataAccessException( "Error retrieving XML file data!",e ) );
            }
        }
		
        public void Save()
        {
            try 
            {
                xmlDoc.Save( file );
            }
            catch( Exception e ) 
            {
                throw( new DataAccessException( "Error saving file "
                    + file,e) );
            }
        }
    }
}
