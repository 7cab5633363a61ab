#region

using System;
using System.IO;
using System.Runtime.Serialization;

using Core.Sys;

#endregion

namespace Ixrerio.Data.SystemDoc
{
  /// <summary>
  /// Main document for the Inhouse app.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class IHMainDoc : IHBaseDoc
  {

    #region Constructors and Initializers

    /// <summary>
    /// Initialize a newly created IHMainDoc instance.
    /// </summary>
    public IHMainDoc()
    {
    }

    /// <summary>
    /// Frees memory allocated for contained objects.
    /// </summary>
    protected override void DestroySubElements()
    {
      // Clearing the fields makes the next getter access build a fresh child and reload it from
      // the current zip file.
      _similar = null;
      _related = null;
      _reference = null;
      _reference2 = null;
      _eldaVio = null;
    }

    #endregion

    #region Descendant Docs

    /// <summary>
    /// Exposes the SIMILAR doc
    /// </summary>
    public IHMainSimilarDoc SimilarDoc
    {
      get
      {
        // Each child is created and filled from the zip the first time it is read. A child absent
        // from the zip stays empty rather than null.
        if (_similar == null)
        {
          _similar = new IHMainSimilarDoc();
          LoadDoc(_similar);
        }
        return _similar;
      }
      set { _similar = value; }
    }

    /// <summary>
    /// Exposes the RELATED doc
    /// </summary>
    public IHMainRelatedDoc RelatedDoc
    {
      get
      {
        if (_related == null)
        {
          _related = new IHMainRelatedDoc();
          LoadDoc(_related);
        }
        return _related;
      }
      set { _related = value; }
    }      


    /// <summary>
    /// Exposes the REFERENCE doc
    /// </summary>
    public IHMainReferenceDoc ReferenceDoc
    {
      get
      {
        if (_reference == null)
        {
          _reference = new IHMainReferenceDoc();
          LoadDoc(_reference);
        }
        return _reference;
      }
      set { _reference = value; }
    }


    /// <summary>
    /// Exposes the REFERENCE2 doc
    /// </summary>
    public IHMainReferenceDoc2 ReferenceDoc2
    {
      get
      {
        if (_reference2 == null)
        {
          _reference2 = new IHMainReferenceDoc2();
          LoadDoc(_reference2);
        }
        return _reference2;
      }
      set { _reference2 = value; }
    }

    /// <summary>
    /// Exposes the ELDAVIO doc
    /// </summary>
    public IHMainEldaVioDoc EldaVioDoc
    {
      get
      {
        if (_eldaVio == null)
        {
          // Unlike the other children, this one is not loaded from the main zip. Its branches load
          // themselves from their own files.
          _eldaVio = new IHMainEldaVioDoc();
        }
        return _eldaVio;
      }
      set { _eldaVio = value; }
    }

    /// <summary>
    /// Find a pathed description in the object tree.
    /// </summary>
    /// <param name="path">Pathed object description.</param>
    /// <param name="childDoc">Returned object.</param>
    /// <returns> </returns>
    public bool FindPath(string path, out IHBaseDoc childDoc)
    {
      bool endOfPath = false;

      string desc;
      // A path is backslash-separated descriptions, e.g. "ELDAVIO\\RESIDENTIAL\\...". The first
      // segment selects the child of this document.
      int sep = path.IndexOf('\\');
      if (sep < 0)
      {
        desc = path;
        endOfPath = true;
      }
      else
      {
        desc = path.Substring(0, sep);
      }

      // REFERENCE2 has no case in FindChild, so a path starting with it is never found.
      IHBaseDoc peer = FindChild(desc);
      if (peer == null)
      {
        childDoc = null;
        return (false); // Subordinate object not found.
      }

      // Need to check the description in EldaVioDoc's branches..
      if (peer == EldaVioDoc)
      {
        if (endOfPath)
        {
          // The string path endes with ELDAVIO, we've done.
          childDoc = peer;
          return true;
        }

        // Current and remaining pathes are under ELDAVIO therfore, need to dive down the EldaVio and look for it
        return EldaVioDoc.FindPath(path.Substring(sep + 1), out childDoc);
      }

      // Element found, allow it to continue the path.
      return peer.FindPath(path, out childDoc);
    }

    /// <summary>
    /// Find a descriptively-named child object.
    /// </summary>
    /// <param name="desc">Child description.</param>
    /// <returns>Child object, or null.</returns>
    public IHBaseDoc FindChild(string desc)
    {
      switch (desc)
      {
        case IHMainEldaVioDoc.DESCRIPTION:
          return EldaVioDoc;

        case IHMainSimilarDoc.DESCRIPTION:
          return SimilarDoc;

        case IHMainRelatedDoc.DESCRIPTION:
          return RelatedDoc;

        case IHMainReferenceDoc.DESCRIPTION:
          return ReferenceDoc;            
      }
      return null;
    }

    #endregion

    #region Load and Save operations

    /// <summary>
    /// Sets name of the .zip file that this document will be loaded from.
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static bool Load(string fileName)
    {
      // Validate parameters.
      if (System.IO.File.Exists(fileName) && fileName.EndsWith(".zip"))
      {
        // Only the name is stored. Nothing is read here; the lazy getters and the branch and
        // translation file names all depend on this static value, which every instance shares.
        _zipFileName = fileName;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Sets the given IHBaseDoc object to the passed values
    /// </summary>    
    /// <param name="doc">the given document</param>
    public static void LoadDoc(IHBaseDoc doc)
    {
      // With no file loaded, the doc is left as constructed.
      if (System.IO.File.Exists(_zipFileName))
      {
        XactZip zip = new XactZip();
        string comment;
        if (zip.Load(_zipFileName, out comment))
        {
          // Each child is stored in the zip as an entry named after its XML tag name.
          string objName = doc.DocTagName;
          if (zip.ContainsFile(objName))
          {
            byte[] buffer = zip.ReadFile(objName);
            if (buffer != null)
            {
              doc.Load(buffer, null);
            }
          }
        }
      }
    }

    /// <summary>
    /// Saves IHBaseDoc objects to the given file
    /// </summary>    
    public bool Save(string fileName)
    {
      // Validate parameters.
      if (fileName.EndsWith(".zip"))
      {
        // The first child that fails to save aborts the whole save before anything is written to
        // disk.
        XactZip zip = new XactZip();
        if (!SaveDoc(SimilarDoc, zip))
          return false;

        if (!SaveDoc(RelatedDoc, zip))
          return false;

        if (!SaveDoc(ReferenceDoc, zip))
          return false;

        if (!SaveDoc(ReferenceDoc2, zip))
          return false;

        // The main zip is written before the branch files. A branch failure therefore returns
        // false, yet the main zip has already been overwritten.
        bool saved = zip.SaveToFile(fileName, false);

        if (!EldaVioDoc.Save(fileName))
          return false;

        return saved;
      }
      return false;
    }

    /// <summary>
    /// The entry is named after the doc's tag name, which is the name LoadDoc looks up.
    /// </summary>
    private static bool SaveDoc(XactDoc doc, XactZip zip)
    {
      byte[] buffer;
      if (!doc.Save(out buffer, false))
        return false;

      zip.AddFile(doc.DocTagName, buffer);

      return true;
    }


    #endregion

    #region XT Branch Files

    /// <summary>
    /// Generates the file name suitable for a XT branch file
    /// </summary>    
    /// <param name="xtBranchTag"></param>
    /// <returns>File name</returns>
    internal static string GetXTBranchFileName(string xtBranchTag)
    {
      if (string.IsNullOrEmpty(_zipFileName))
        return null;

      // "C:\\d\\data.zip" with tag "XT_RES" gives "C:\\d\\data_XT_RES.zip". A name with no '.'
      // makes LastIndexOf return -1, and Substring then throws.
      int nameLength = _zipFileName.LastIndexOf('.');
      return string.Format("{0}_{1}{2}", _zipFileName.Substring(0, nameLength), xtBranchTag, _zipFileName.Substring(nameLength));
    }

    /// <summary>
    /// Generates the file name suitable for a XT branch file
    /// </summary>    
    /// <param name="fileName"></param>    
    /// <param name="xtBranchTag"></param>
    /// <returns>File name</returns>
    internal static string GetXTBranchFileName(string fileName, string xtBranchTag)
    {
      int nameLength = fileName.LastIndexOf('.');
      return string.Format("{0}_{1}{2}", fileName.Substring(0, nameLength), xtBranchTag, fileName.Substring(nameLength));
    }

    /// <summary>
    /// Generates the file name suitable for a XT translations data file
    /// </summary>    
    /// <returns>File name</returns>
    internal static string GetXTTranslationFileName()
    {
      if (string.IsNullOrEmpty(_zipFileName))
        return null;

      int nameLength = _zipFileName.LastIndexOf('.');
      // "data.zip" gives "datat.zip", since a 't' is inserted before the extension.
      return string.Format("{0}t{1}", _zipFileName.Substring(0, nameLength), _zipFileName.Substring(nameLength));
    }

    /// <summary>
    /// Generates the file name suitable for a XT translations data file
    /// </summary>    
    /// <returns>File name</returns>
    internal static string GetXTTranslationFileName(string fileName)
    {
      int nameLength = fileName.LastIndexOf('.');
      return string.Format("{0}t{1}", fileName.Substring(0, nameLength), fileName.Substring(nameLength));
    }

    #endregion

    #region Utility Methods

    /// <summary>
    /// Counts the down-tree from this document for all objects.
    /// </summary>
    public override long CountTree()
    {
      // Unlike IHMainEldaVioDoc, this starts at zero and leaves out REFERENCE2.
      long count = 0;
      count += SimilarDoc.CountTree();
      count += RelatedDoc.CountTree();
      count += ReferenceDoc.CountTree();
      count += EldaVioDoc.CountTree();
      return count;
    }

    #endregion

    #region Serialization

    /// <summary>
    /// Serializes the XML of this document and all down-tree objects.
    /// </summary>
    public override byte[] Serialize()
    {
      // The slot order here must match the indices read back in Deserialize: base, REFERENCE,
      // REFERENCE2, RELATED, SIMILAR, ELDAVIO.
      var array = new byte[6][];
      array[0] = base.Serialize();
      array[1] = ReferenceDoc.Serialize();
      array[2] = ReferenceDoc2.Serialize();
      array[3] = RelatedDoc.Serialize();
      array[4] = SimilarDoc.Serialize();
      array[5] = EldaVioDoc.Serialize();

      var serializer = new DataContractSerializer(array.GetType());
      using (var memoryStream = new MemoryStream())
      {
        serializer.WriteObject(memoryStream, array);
        return memoryStream.ToArray();
      }
    } // End of IHMainDoc Serialize()

    /// <summary>
    /// Deserializes the XML held in the passed byte buffer,
    /// populating this and all down-tree objects.
    /// </summary>
    /// <param name="buffer">Buffer to be deserialized.</param>
    public override bool Deserialize(byte[] buffer)
    {
      if (buffer == null)
        return false;

      byte[][] array;
      var serializer = new DataContractSerializer(typeof(byte[][]));
      using (var memoryStream=new MemoryStream(buffer))
      {
        try
        {
          // Malformed XML or the wrong root type returns false instead of throwing.
          array = serializer.ReadObject(memoryStream) as byte[][];
        }
        catch (System.Xml.XmlException)
        {
          return false;
        }
        catch (System.Runtime.Serialization.SerializationException)
        {
          return false;
        }
      }

      // Six is the slot count written by Serialize.
      if (array == null || array.Length != 6)
        return false;

      // After a failure, the short-circuit skips deserializing the later children, but each one is
      // still replaced with a new empty doc.
      bool success = base.Deserialize(array[0]);

      ReferenceDoc = new IHMainReferenceDoc();
      success = success && ReferenceDoc.Deserialize(array[1]);

      ReferenceDoc2 = new IHMainReferenceDoc2();
      success = success && ReferenceDoc2.Deserialize(array[2]);

      RelatedDoc = new IHMainRelatedDoc();
      success = success && RelatedDoc.Deserialize(array[3]);

      SimilarDoc = new IHMainSimilarDoc();
      success = success && SimilarDoc.Deserialize(array[4]);

      EldaVioDoc = new IHMainEldaVioDoc();
      success = success && EldaVioDoc.Deserialize(array[5]);

      return success;
    } // End of IHMainDoc Deserialize()

    #endregion

    #region Private Fields

    private IHMainSimilarDoc _similar;
    private IHMainRelatedDoc _related;
    private IHMainReferenceDoc _reference;
    private IHMainReferenceDoc2 _reference2;

    private IHMainEldaVioDoc _eldaVio;

    private static string _zipFileName = "";

    #endregion

  }

}
