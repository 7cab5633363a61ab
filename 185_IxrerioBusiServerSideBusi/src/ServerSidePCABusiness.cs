using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ServerSideBusi
{
  /// <summary>
  /// Сервер-сайд бизнес по укомплектации и администрированию справочника комплектаций.
  /// </summary>
  internal class ServerSidePCABusiness
  {
    private IXm8State _xm8State;

    #region Конструктор.
    /// <summary>
    /// Создаёт экземпляр класса
    ///  <see cref="ServerSidePCABusiness"/>
    /// </summary>
    /// <param name="xm8State"> Состояние БД. </param>
    public ServerSidePCABusiness([NotNull] IXm8State xm8State)
    {      
      // The constructor both stores the state and tries to enable the modifiable table, so
      // PCAModify may still be null when modification is not allowed.
      _xm8State = xm8State;
      _xm8State.Xm8Tables.SetPCAModifyIfAllowed();
    }

    #endregion Конструктор.

    #region Серверный функционал.

    /// <summary>
    /// Добавление или обновление записи комплектации.
    /// </summary>
    /// <param name="profile">  Профиль. </param>
    /// <param name="code"> Код запчасти/комплектации. </param>
    /// <param name="type"> Тип компл.записи. </param>
    /// <param name="textDoc"> Документ с локализованными данными</param>
    /// <param name="add"> True - добавить новый; false - обновить. </param>
    /// <param name="oldCode"> Старый код - для обновления </param>
    public void AddOrUpdateTable(string profile, string code, string type, [CanBeNull] LangTextDoc textDoc,
        bool add, string oldCode)
    {
      string errorMessage;
      
      // Профиль открываемого справочника.
      if (_xm8State.ProfileCode != profile)
      {
        // Switching profile replaces the open tables, so modify access must be requested again for
        // the new profile; the error text is ignored here.
        _xm8State.ChangeProfile(profile, out errorMessage);
        if (_xm8State.ProfileCode != profile)
        {
          return;
        }
        _xm8State.Xm8Tables.SetPCAModifyIfAllowed();
      }
      
      // Добавление / обновление.
      var record = new PCADocRecord 
        { Code = code, Type = type, Doc = CreateOrUpdateDoc(type, code, textDoc) };
      // The record is taken from PCAModify, while CreateOrUpdateDoc reads the existing text from
      // PCA.
      IPCA table = _xm8State.Xm8Tables.PCAModify;
      if (table == null)
      {
        return;
      }
      if (add)
      {
        table.Add(record);
        if (type == "Policy Type")
        {
          // Only a new policy type gets its region links; an update never adds or removes them.
          AddPolicyTypeStates(code);
        }
      }
      else
      {
        // Codes are renamed only when Update reports success. Policy types rename the type of
        // their links, and other types rename the code inside that type.
        if (table.Update(type, oldCode, record))
        {
          if (type == "Policy Type")
          {
            table.UpdateType(oldCode, code);
          }
          else
          {
            table.UpdateCode(type, oldCode, code);
          }
        }
      }
    } // AddOrUpdateTable().


    private void AddPolicyTypeStates([NotNull]string type)
    {
      // One record instance is reused for every region, with only State and Country changed. This
      // relies on Add not keeping the instance itself.
      var record = new PCALinkRecord { Type = type, Code = string.Empty, Country = CountryType.USA, Doc = null };

      CountryInfo country = Core.Data.State.GetCountryInfo(CountryType.USA);
      foreach (StateInfo state in country.Values)
      {
        record.State = state.Abbreviation;
        _xm8State.Xm8Tables.PCAModify.Add(record);
      }
      // Canadian provinces follow the US states with the same empty Code and null Doc.
      record.Country = CountryType.CANADA;
      country = Core.Data.State.GetCountryInfo(CountryType.CANADA);
      foreach (StateInfo state in country.Values)
      {
        record.State = state.Abbreviation;
        _xm8State.Xm8Tables.PCAModify.Add(record);
      }
    }

    #endregion Серверный функционал.

    #region Внутреннее.

    private MultLangTextDoc CreateOrUpdateDoc([NotNull] string type, [NotNull] string code,
      [CanBeNull] LangTextDoc doc)
    {
      // A null language document yields a null Doc, so the record is saved without text.
      if (doc == null)
      {
        return null;
      }

      MultLangTextDoc mlDoc = null;
      PCADocRecord rec;
      if (_xm8State.Xm8Tables.PCA.Get(type, code, out rec))
      {
        mlDoc = rec.Doc;
      }
      if (mlDoc == null)
      {
        mlDoc = new MultLangTextDoc();
      }
      // Removing the entry for this culture first keeps one text per language. Existing text in
      // other languages is kept and merged into the stored document.
      mlDoc.Remove(doc.Culture);
      mlDoc.Add(doc);
      return mlDoc;
    }

    #endregion Внутреннее.

  } // class ServersidePCABusiness.
}
