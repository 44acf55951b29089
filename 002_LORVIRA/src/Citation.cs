using System;
using System.Collections.Generic;

/// <summary>
/// Biblio Entry class.
/// Holds information about a particular biblio entry and it's properties
/// </summary>
public class Citation
{
    #region BiblioType Enumeration

    /// <summary>
    /// Enumeration to reflect the type of source in the bibliography.
    /// Misc => manuals, books, etc, Html => web page
    /// DisclaimerOnly => display the disclaimer only
    /// </summary>
    public enum BiblioType
    {
        /// <summary>
        /// Values start at 1, so a default BiblioType of 0 matches none of the named members.
        /// </summary>
        Misc = 1,
        Html = 2,
        DisclaimerOnly = 3
    }

   #endregion
    #region BibAuthor Class
    /// <summary>
    /// Inner class to manage author objects (multiple author's for a given work)
    /// </summary>
    public class Author
    {
        /// <summary>
        /// Any name part may be null; the constructor stores what it is given without checks.
        /// </summary>
        private string mFirst;
        private string mMiddle;
        private string mLast;

        /// <summary>
        /// Constructor for the author.
        /// </summary>
        public Author(string first, string middle, string last)
        {
            mFirst = first;
            mMiddle = middle;
            mLast = last;
        }

        /// <summary>
        /// Accessor for the first name property. First name is usually fully spelled out.
        /// (e.g. Diane, not Di)
        /// </summary>
        public string GetFirst()
        {
            return mFirst;
        }
    
        /// <summary>
        /// The accessor for the middle name or initial.
        /// </summary>
        public string GetMiddle()
        {
            return mMiddle;
        }

        /// <summary>
        /// Accessor for the last name.
        /// </summary>
        public string GetLast()
        {
            return mLast;
        }



    }
    #endregion
    private string mTitle;
    private string mUrl;
    private DateTime mDateLastAccessed;
    private string mPublisherName;
    private string mPublisherLoc;
    private string mPublishYear;
    private string mEdition;
    /// <summary>
    /// The list is held by reference, so changes the caller makes to it after construction show up
    /// in this citation.
    /// </summary>
    private List<Author> mAuthors;
    private string mPages;
    private string mDisclaimer;
    private BiblioType mResourceType;

    /// <summary>
    /// Constructor for the biblio entry.
    /// </summary>
    public Citation(String title, String url, DateTime dateLastAccessed, String publisherName, String publisherLoc, String publishYear, String edition, List<Author> authors, String pages, String disclaimer, BiblioType resourceType)
    {
        // All values are stored as given, with no validation. Publish year, edition and pages are
        // strings, so non-numeric text is accepted.
        mTitle = title;
        mUrl = url;
        mDateLastAccessed = dateLastAccessed;
        mPublisherName = publisherName;
        mPublisherLoc = publisherLoc;
        mPublishYear = publishYear;
        mEdition = edition;
        mAuthors = authors;
        mPages = pages;
        mDisclaimer = disclaimer;
        mResourceType = resourceType;
    }

    /// <summary>
    /// returns the title of the document
    /// </summary>
    public String GetTitle()
    {
        return mTitle;
    }

    /// <summary>
    /// returns the URL of the document if it is an internet work
    /// </summary>
    public String GetUrl()
    {
        return mUrl;
    }

    /// <summary>
    /// Returns the date time of the last time the url was viewed.
    /// </summary>
    public DateTime GetDateLastAccessed()
    {
        return mDateLastAccessed;
    }

    /// <summary>
    /// Returns the publisher name of the information.
    /// </summary>
    public String GetPublisherName()
    {
        return mPublisherName;
    }

    /// <summary>
    /// Returns the location of the publisher
    /// </summary>
    public String GetPublisherLoc()
    {
        return mPublisherLoc;
    }

    /// <summary>
    /// returns the year that the information was published
    /// </summary>
    public String GetPublishYear()
    {
        return mPublishYear;
    }

    /// <summary>
    /// Returns the edition of that the publisher created.
    /// </summary>
    public String GetEdition()
    {
        return mEdition;
    }

    /// <summary>
    /// Returns the list of the author's that created the information. 
    /// </summary>
    public List<Author> GetAuthors()
    {
        // Returns the stored list itself, not a copy; adding or removing authors through it
        // changes this citation.
        return mAuthors;
    }

    /// <summary>
    /// Returns the pages
    /// </summary>
    public String GetPages()
    {
        return mPages;
    }

    /// <summary>
    /// Returns the disclaimer
    /// </summary>
    public String GetDisclaimer()
    {
        return mDisclaimer;
    }


    /// <summary>
    /// Returns the type of work
    /// </summary>
    public BiblioType GetResourceType()
    {
        return mResourceType;
    }

    public override string ToString()
    {            
        return null;
    }
}
