/*
 * Keeps a USER_TASKS list of scheduled tasks, each stored as a USER_TASK element with name and
 * type attributes. Tasks are added by appending, removed by walking the children and comparing
 * names, and checked for existence through the container's keyed Get; GetKey on a task returns its
 * Name.
 */
using Core.Sys;

namespace Ixrerio.Data
{
  public class UserScheduleTasks : XactDocContainer<UserScheduleTask>
  {
    #region private fields
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("USER_TASKS");//u8
    #endregion

    #region public properties
    /// <summary>
    /// Reads a value stored under the same tag that names the element.
    /// </summary>
    public string TagName //u8
    {
      get
      {
        return ReadString(TAG_NAME);
      }
    }
    #endregion

    #region constructors
    public UserScheduleTasks()
      : base(TAG_NAME)
    {
    }

    public UserScheduleTasks([NotNull] UserScheduleTasks peer)
      : base(peer)
    {
    }

    public UserScheduleTasks([NotNull] XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }
    #endregion

    #region public methods
    /// <summary>
    /// Appends the task without checking for an existing task of the same name, so duplicate names
    /// are possible.
    /// </summary>
    public void Add([NotNull] UserScheduleTask childDoc)
    {
      AppendChild(childDoc);
    }

    /// <summary>
    /// Walks the children in order and removes only the first task whose Name equals taskName.
    /// Returns false for an empty list or when no task matches.
    /// </summary>
    public bool Remove(string taskName)
    {
      UserScheduleTask childDoc;
      if (GetFirst(out childDoc))
      {
        do
        {
          if (childDoc.Name == taskName)
          {
            // Returns straight after removing the task, so GetNext is never called on a child that
            // has already been removed.
            Remove(childDoc);
            return true;
          }
        }
        while (GetNext(ref childDoc));
      }
      return false;
    }

    /// <summary>
    /// Uses the keyed lookup rather than the name walk in Remove; the key is the value that GetKey
    /// returns.
    /// </summary>
    public bool Exists(string taskName)
    {
      UserScheduleTask childDoc;
      if (Get(taskName, out childDoc))
      {
        return true;
      }
      return false;
    }
    #endregion
  }

  public class UserScheduleTask : XactDocContained
  {
    #region private fields
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("USER_TASK");//u8
    private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");//u8
    private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("Type");//u8
    #endregion

    #region public properties
    public string TagName //u8
    {
      get
      {
        return ReadString(TAG_NAME);
      }
    }

    public string Name //u8
    {
      get
      {
        return ReadString(ATTR_NAME);
      }
      set
      {
        Write(ATTR_NAME, value);
      }
    }

    public string Type //u8
    {
      get
      {
        return ReadString(ATTR_TYPE);
      }
      set
      {
        Write(ATTR_TYPE, value);
      }
    }
    #endregion

    #region overrides
    /// <summary>
    /// Uses Name as the container key, so two tasks with the same name share a key.
    /// </summary>
    public override string GetKey()
    {
      return Name;
    }
    #endregion

    #region constructors
    public UserScheduleTask()
      : base(TAG_NAME)
    {
    }

    /// <summary>
    /// Writes both attributes at once; the parameterless constructor leaves them unset.
    /// </summary>
    public UserScheduleTask(string name, string nameType)
      : base(TAG_NAME)
    {
      Write(ATTR_NAME, name);
      Write(ATTR_TYPE, nameType);
    }

    public UserScheduleTask([NotNull] UserScheduleTask peer)
      : base(peer)
    {
    }
    #endregion
  }
}
