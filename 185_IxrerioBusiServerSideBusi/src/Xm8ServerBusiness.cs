using System;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ServerSideBusi
{
  /// <summary>
  /// Синхронный сервер-сайд бизнес.
  /// </summary>
  public class Xm8ServerBusiness : IXm8ServerBusiness
  {
    private readonly IXm8State _xm8State;
    private ServerSidePCABusiness _pcaBusiness;

    #region Конструктор.

    /// <summary>
    /// Создаёт экземпляр класса
    ///  <see cref="Xm8ServerBusiness"/>
    /// </summary>
    /// <param name="state"> Состояние БД. </param>
    public Xm8ServerBusiness([NotNull]IXm8State state)
    {
      _xm8State = state;
      _xm8State.Xm8Tables.SetPCAModifyIfAllowed();
    }


    #endregion Конструктор.

    #region API для сервера.

    /// <summary>
    /// Сервер-сайд метод "Добавление/обновление записи комплектации".
    /// </summary>
    /// <param name="mlDoc">Мульти-язычный документ записи.</param>
    /// <param name="profile"> Профиль. </param>
    /// <param name="code"> Код запчасти/комплектации. </param>
    /// <param name="type"> Тип компл.записи. </param>
    /// <param name="add"> True - добавить новый; false - обновить. </param>
    /// <param name="oldCode"> Старый код - для обновления </param>
    /// <param name="OnComplete">Действие после завершения.</param>
    public void PCA_AddOrUpdateTableWithMultLangDocAsync(
      [NotNull] MultLangTextDoc mlDoc, string profile, string code, string type, bool add, string oldCode, [NotNull]Action<string> OnComplete)
    {
      // This runs synchronously, and the callback is invoked before the method returns.
      string result = PCA_AddOrUpdateTableWithMultLangDoc(mlDoc, profile, code, type, add, oldCode);
      OnComplete(result);
    }
    
    
    /// <summary>
    /// Серверсайд метод "Удалить все записи комплектации по заданному профилю и типу или удалить возможные регионы для типа ценовой политики".
    /// </summary>
    /// <param name="profile"> Профиль. </param>
    /// <param name="type"> Тип компл.записи. </param>
    /// <param name="codesToDelete">Коды для удаления.</param>
    /// <param name="OnComplete">Действие после завершения.</param>
    public void PCA_DeleteAllAsync(string profile, string type, [NotNull]ObservableCollection<string> codesToDelete, [CanBeNull]Action<bool> OnComplete)
    {
      bool result = PCA_DeleteAll(profile, type, codesToDelete);
      // A null callback is allowed here, so the result is then only computed.
      if (OnComplete != null)
      {
        OnComplete(result);
      }
    }

    // Обновляет одну запись по полученному от клиента мульти-язычному документу.
    public string PCA_AddOrUpdateTableWithMultLangDoc(
      [NotNull] MultLangTextDoc mlDoc, string profile, string code, string type, bool add, string oldCode)
    {
      ServerSidePCABusiness busi = PCABusiness;
      // Only the first language document may add the record. Every later pass updates the same
      // record.
      bool firstTime = add;

      // Цикл по документам:
      LangTextDoc oneDoc;
      // A null or empty document changes nothing and still reports an empty string.
      if (mlDoc != null)
      {
        if (mlDoc.GetFirst(out oneDoc))
        {
          do
          {
            // Добавить/обновить.
            busi.AddOrUpdateTable(profile, code, type, oneDoc, firstTime, oldCode);
            
            firstTime = false; // Далее обновление языков.
            // After the first pass the record already carries the new code, so later updates must
            // look it up by that code rather than the old one.
            oldCode = code;

          } // do loop документов.
          while (mlDoc.GetNext(ref oneDoc));
        }
      }
      // Конец цикла по документам.

      return string.Empty;
    }

    /// <summary>
    /// Удаляет все записи комплектации по заданному профилю и типу или удаляет возможные регионы для типа ценовой политики.
    /// </summary>
    /// <param name="profile"> Профиль. </param>
    /// <param name="type"> Тип компл.записи. </param>
    /// <param name="codesToDelete">Коды для удаления.</param>
    public bool PCA_DeleteAll(string profile, string type, [NotNull]ObservableCollection<string> codesToDelete)
    {
      string errorMessage;
      // Профиль открываемого справочника.
      if (_xm8State.ProfileCode != profile)
      {
        _xm8State.ChangeProfile(profile, out errorMessage);
        if (_xm8State.ProfileCode != profile)
        {
          return false;
        }
        _xm8State.Xm8Tables.SetPCAModifyIfAllowed();
      }

      // Удаление.
      IPCA table = _xm8State.Xm8Tables.PCAModify;
      // A missing modifiable table returns false. An empty code list returns true.
      bool result = false;
      if (table != null)
      {
        result = true;
        foreach (string code in codesToDelete)
        {
          if ("Policy Type" == type)
          {
            // For policy types the region links for the code are removed first, then the entry
            // itself. One failed delete makes the result false without stopping the loop.
            result &= table.Delete(code, null, true); 
          }
          result &= table.Delete(type, code, false); 
        }  
      }
      
      return result;
    }

    #endregion API для сервера.

    #region Вспомогательное.
    
    private ServerSidePCABusiness PCABusiness 
    {         
      get 
      {
        if (_pcaBusiness == null)
        {
          // The helper is created lazily and reused. Its constructor re-requests modify access on
          // the shared state.
          _pcaBusiness = new ServerSidePCABusiness(_xm8State); 
        }
        return _pcaBusiness; 
      }
    }

    #endregion Вспомогательное.

  } // class Xm8ServerBusiness.
}
