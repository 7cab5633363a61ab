using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Busi.ServerSideBusi
{
  /// <summary>
  /// Интерфейс серверсайд бизнеса
  /// </summary>
  public interface IXm8ServerBusiness
  {
    /// <summary>
    /// Серверсайд метод "Добавление/обновление записи комплектации".
    /// </summary>
    /// <param name="mlDoc">Мульти-язычный документ записи.</param>
    /// <param name="profile"> Профиль. </param>
    /// <param name="code"> Код запчасти/комплектации. </param>
    /// <param name="type"> Тип компл.записи. </param>
    /// <param name="add"> True - добавить новый; false - обновить. </param>
    /// <param name="oldCode"> Старый код - для обновления </param>
    /// <param name="OnComplete">Действие после завершения.</param>
    void PCA_AddOrUpdateTableWithMultLangDocAsync([NotNull] MultLangTextDoc mlDoc, string profile, string code, string type, bool add, string oldCode, [NotNull] Action<string> OnComplete);

    /// <summary>
    /// Серверсайд метод "Удалить все записи комплектации по заданному профилю и типу или удалить возможные регионы для типа ценовой политики".
    /// </summary>
    /// <param name="profile"> Профиль. </param>
    /// <param name="type"> Тип компл.записи. </param>
    /// <param name="codesToDelete">Коды для удаления.</param>
    /// <param name="OnComplete">Действие после завершения.</param>
    void PCA_DeleteAllAsync(string profile, string type, [NotNull]ObservableCollection<string> codesToDelete, [CanBeNull]Action<bool> OnComplete);
  }

}
