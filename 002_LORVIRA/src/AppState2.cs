using System;
using LORVIRA.Wiser.DataAccess.Data;
using System.Collections;

/** A central class to make common data and constants available with static methods */
public class AppState2
{
    /** Private member variable to hold the Wiser profiles */
    private static ArrayList profiles = null;

    /** Private member variable to hold the Wiser version */
    private static DatabaseVersion databaseVersion = null;

    /** Private member variable to hold the number of Wiser substances */
    private static int coreSubstanceCount = 0;

    /** Private member variable to hold the Wiser disclaimer data (shared across apps) */
    private static Disclaimer disclaimer = null;

    /** Private member variable to hold whether this app is a web or native app */
    private static bool isWebApp = true;

    /** Switch to native app behaviour and load the profiles */
    public static void ResetWebApp()
    {
        // The profiles are loaded at once when switching to native mode, so a database failure
        // shows up here.
        isWebApp = false;
        GetProfiles();
    }

    /** The app type (web | non-web) */
    public static bool IsWebApp
    {
        get { return isWebApp; }
        set { isWebApp = value; }
    }

    /** Retrieve the profiles; they are cached after the first call */
    public static ArrayList GetProfiles()
    {
        // The first successful load is cached for the life of the process. Later changes in the
        // database are not seen.
        if (profiles != null)
        {
            return profiles;
        }

        try
        {
            profiles = new ProfileDao().GetProfiles();
            return profiles;
        }
        catch (ChartException e)
        {
            // Data-layer errors are wrapped so callers handle only WiserException.
            throw new WiserException("Error retrieving profiles", e);
        }
    }

    /** Retrieve the databaseVersion */
    public static DatabaseVersion GetDatabaseVersion()
    {
        if (databaseVersion != null)
        {
            return databaseVersion;
        }

        try
        {
            databaseVersion = new DatabaseVersionProvider().GetDatabaseVersion();
            return databaseVersion;
        }
        catch (ChartException e)
        {
            throw new WiserException("Error retrieving database version", e);
        }
    }

    /** Returns the number of Wiser substances */
    public static int GetCoreSubstanceCount()
    {
        // Zero counts as not loaded, so an empty substance table causes a fresh query on every
        // call.
        if (coreSubstanceCount <= 0)
        {
            try
            {
                coreSubstanceCount = new SubstanceRepository().CountAllSubstances();
            }
            catch (ChartException e)
            {
                throw new WiserException("Error retrieving substance count", e);
            }
        }
        return coreSubstanceCount;
    }

    /** Retrieve the Wiser disclaimer */
    public static String GetDisclaimer()
    {
        if (disclaimer != null)
        {
            return disclaimer.DisclaimerText;
        }

        try
        {
            // A missing disclaimer returns null and is not cached, so the next call queries again.
            disclaimer = new DisclaimerLoader().GetDisclaimer(DisclaimerLoader.WISER_SHORTNAME);
            if (disclaimer != null)
            {
                return disclaimer.DisclaimerText;
            }
            return null;
        }
        catch (ChartException e)
        {
            throw new WiserException("Error retrieving WISER disclaimer", e);
        }
    }
}
