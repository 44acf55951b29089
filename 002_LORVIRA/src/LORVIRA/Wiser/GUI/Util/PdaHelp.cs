/*
 * Opens the device help viewer on a page of an HTML help file under \windows\. When an
 * EventTracker has been set, it also logs a HELP event naming what was opened. The file name and
 * tracker are static and shared by every caller, so set them once at startup before any ShowHelp
 * call. The overloads differ only in which anchor they open; Find launches the device search
 * program instead.
 */
using System.Windows.Forms;
using System.Diagnostics;
using OpenNETCF.Windows.Forms;
using LORVIRA.Wiser.Logic;

namespace LORVIRA.Wiser.GUI.Util
{
	/// <summary>
	/// Displaying PDA help in a web browser.  See MSDN:<br>
	/// Developing Applications for the Pocket PC > Pocket PC Development to Know > Using Help
	/// </summary>
	public class PdaHelp
	{
        const string HELP_EXE = "peghelp.exe";
        const string URL_PATH = "\\windows\\";
        /// <summary>
        /// FileName replaces only the name part; for example, "erg.htm" gives \windows\erg.htm.
        /// </summary>
        private static string url_ = URL_PATH + "wiser.htm";
        private static EventTracker eventTracker_;

        PdaHelp()
        {
        }
		
        public static string FileName
        {
            set { url_ = URL_PATH + value; }
        }
		
        public static EventTracker EventTracker
        {
            set { eventTracker_ = value; }
        }
		
        public static void ShowHelp( Control parent ) 
        {
            // Opens the contents anchor, for example \windows\wiser.htm#Main_Contents, and logs it
            // as "Main Contents".
            Process.Start( HELP_EXE, url_ + "#Main_Contents" );
            if( eventTracker_ != null ) 
            {
                eventTracker_.AddEvent( EventTrackerID.HELP, "Main Contents" );
            }
        }
        
        
        public static void ShowHelp( Control parent, HelpNavigator navigator ) 
        {
            string topic = "";
            // Any navigator value other than these three opens nothing and logs an event with an
            // empty topic.
            switch( navigator ) 
            {
                case HelpNavigator.Find :
                    Process.Start("shfind.exe","");
                    topic = "Find";
                    break;
                case HelpNavigator.TableOfContents :
                    Process.Start( HELP_EXE, url_ + "#Main_Contents" );
                    topic = "Main Contents";
                    break;
                case HelpNavigator.Topic:
                    Process.Start( HELP_EXE, url_ );
                    topic = "General";
                    break;
            }
			
            if( eventTracker_ != null ) 
            {
                eventTracker_.AddEvent( EventTrackerID.HELP, topic );
            }
        }
		
		
        public static void ShowHelp( Control parent, string topic ) 
        {
            // The topic becomes the anchor; "Search" opens wiser.htm#Search and is logged as
            // "Topic: Search".
            Process.Start( HELP_EXE, url_ + "#" + topic );
            if( eventTracker_ != null ) 
            {
                eventTracker_.AddEvent( EventTrackerID.HELP, "Topic: " + topic );
            }
        }
		
        
        public static void ShowHelp( Control parent, HelpNavigator command, string param ) 
        {
            string navigator = "";
            // Same anchors as the other overloads; only Topic uses param, and any other command
            // opens nothing and logs an empty label.
            switch( command ) 
            {
                case HelpNavigator.Find :
                    Process.Start( "shfind.exe","" );
                    navigator = "Find";
                    break;
                case HelpNavigator.TableOfContents :
                    Process.Start( HELP_EXE, url_ + "#Main_Contents" );
                    navigator = "Main Contents";
                    break;
                case HelpNavigator.Topic:
                    Process.Start( HELP_EXE, url_ + "#" + param );
                    navigator = "Topic: " + param;
                    break;
            }
			
            if( eventTracker_ != null ) 
            {
                eventTracker_.AddEvent( EventTrackerID.HELP, navigator );
            }
        }
	}
}
