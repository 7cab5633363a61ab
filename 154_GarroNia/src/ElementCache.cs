/*
 * Base for element caches: the constructor attaches itself to the element, runs the subclass's
 * Load, then records the element's id so that GetIDValue can answer from the cache.
 */
#region Using directives
#endregion

namespace GarroNia
 {
  public abstract class ElementCache
   {
    private readonly Element _ele;
    protected ElementCache( Element ele ) {
     _ele = ele;
     ele._eleCache = this;
     LoadAttributes();
    }

    string _eleID = null;
    internal protected string ElementID {
     get { return _eleID; }
    }

    protected abstract void Load();

    private void LoadAttributes() {
     Load();

     string newID = _ele.GetIDValue();
     if( newID != null ) {
      _eleID = newID;
     }
    }

   }
 }
