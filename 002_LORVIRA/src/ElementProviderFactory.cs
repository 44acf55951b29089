using System;
using System.Collections.Generic;
using log4net;
using LORVIRA.Wiser.Logic.Providers;
using LORVIRA.Wiser.Logic;

/// <summary>
/// Creates element providers by class name via reflection and keeps one instance per provider name,
/// so categories naming the same provider share that instance.
/// </summary>
public class ElementProviderFactory
{
    #region Data Members

    private readonly char[] FULL_CLASS_NAME_DELIMS = new char[] { '.' };
    private static ElementProviderFactory sInstance = null;

    private const string PROVIDER_CREATE_ERR =
      "Error creating an element provider for element category ID = ";

    private const string DEFAULT_NAMESPACE =
      "LORVIRA.Wiser.Logic.Providers.";

    private ElementCategoryRepository elementCategoryDAO;
    /// <summary>
    /// Keyed by the name as stored on the category, so a short name and a fully qualified name for
    /// the same type get separate entries.
    /// </summary>
    private Dictionary<string, ElementProvider> providerCache;

    private static readonly ILog LOG =
      LogManager.GetLogger(typeof(ElementProviderFactory));

    #endregion

    #region Constructors

    private ElementProviderFactory()
    {
      elementCategoryDAO = new ElementCategoryRepository();
      providerCache = new Dictionary<string, ElementProvider>();
    }

    #endregion

    #region Factory methods

    /// <summary>
    /// Returns the single instance of the factory.
    /// </summary>
    /// <returns>the factory instance</returns>
    public static ElementProviderFactory GetInstance()
    {
      if (sInstance == null)
      {
        sInstance = new ElementProviderFactory();
      }
      return sInstance;
    }

    /// <summary>
    /// Returns an instance of the element provider for the element
    /// category, if it exists.
    /// </summary>
    /// <param name="ec">the given element category</param>
    /// <returns>an instance of the provider, or NULL if one could not be created
    /// for the given element</returns>
    public ElementProvider CreateProvider(ElementCategory ec)
    {
      ElementProvider provider = null;

      try
      {
        if (providerCache.ContainsKey(ec.ProviderClassName))
        {
          provider = providerCache[ec.ProviderClassName];
        }
        else
        {
          string fullName;
          string[] nameSplit = ec.ProviderClassName.Split(FULL_CLASS_NAME_DELIMS);

          // if there is more than one element, it's the full name of the class,
          // otherwise, make the string fully qualified, scoping a provider name
          // to the default namespace
          if (nameSplit.Length > 1)
          {
            fullName = ec.ProviderClassName;
          }
          else
          {
            fullName = DEFAULT_NAMESPACE + ec.ProviderClassName;
          }
          // Passing true makes a missing type throw TypeLoadException, caught below, instead of
          // returning null. Without an assembly name, only the calling assembly and mscorlib are
          // searched.
          Type t = Type.GetType(fullName, true);
          provider = Activator.CreateInstance(t) as ElementProvider;
          providerCache.Add(ec.ProviderClassName, provider);
        }
      }
      catch (ChartException ce)
      {
        // Only these four exception types become a null result; any other, including one from a
        // null category, propagates to the caller.
        LOG.Error(PROVIDER_CREATE_ERR + ec.Id, ce);
      }
      catch (System.MethodAccessException mae)
      {
        LOG.Error(PROVIDER_CREATE_ERR + ec.Id, mae);
      }
      catch (System.Reflection.TargetInvocationException te)
      {
        LOG.Error(PROVIDER_CREATE_ERR + ec.Id, te);
      }
      catch (TypeLoadException tle)
      {
        LOG.Error(PROVIDER_CREATE_ERR + ec.Id, tle);
      }
      return provider;
    }

    /// <summary>
    /// Returns an instance of the element provider for the element
    /// category, if it exists.
    /// </summary>
    /// <param name="elementCategoryId">the given element category ID</param>
    /// <returns>an instance of the provider, or NULL if one could not be created
    /// for the given element</returns>
    public ElementProvider CreateProviderForCategoryId(int elementCategoryId)
    {
      return CreateProvider(elementCategoryDAO.GetById(elementCategoryId));
    }

    /// <summary>
    /// Returns an instance of the element provider for the menu item, 
    /// if it exists.
    /// </summary>
    /// <param name="menu">the given menu item</param>
    /// <returns>an instance of the provider, or NULL if one could not be created
    /// for the given element</returns>
    public ElementProvider CreateProviderForMenuItem(DataMenuItem menu)
    {
      return CreateProviderForCategoryId(menu.ElementCategoryID);
    }

    #endregion
}
