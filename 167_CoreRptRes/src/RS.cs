using Core.Sys;

namespace Core.Rpt.Res {
    /// <summary>
    /// Локализация пакета Rpt
    /// </summary>
    public static partial class RS {

        /// <summary>
        /// Обновление
        /// </summary>
        [NotNull]
        public static string RES_TOK_1 { get { return RC.GetStr("RES_TOK_1"); } }
        /// <summary>
        /// Конструктор запроса печати с указанием внутреннего порта сервера
        /// </summary>
        [NotNull]
        public static string RES_TOK_10 { get { return RC.GetStr("RES_TOK_10"); } }
        /// <summary>
        /// Конструктор запроса печати с указанием внешнего порта сервера
        /// </summary>
        [NotNull]
        public static string RES_TOK_100 { get { return RC.GetStr("RES_TOK_100"); } }
        /// <summary>
        /// Отсутствует MaxLimitEmb
        /// </summary>
        [NotNull]
        public static string RES_TOK_1000 { get { return RC.GetStr("RES_TOK_1000"); } }
        /// <summary>
        /// Ошибка конфигурации сервера, отсутствует MaxLimitEmb
        /// </summary>
        [NotNull]
        public static string RES_TOK_10000 { get { return RC.GetStr("RES_TOK_10000"); } }
        /// <summary>
        /// Код шаблона отчета не может быть пустым
        /// </summary>
        [NotNull]
        public static string RES_TOK_10001 { get { return RC.GetStr("RES_TOK_10001"); } }
        /// <summary>
        /// Длина кода шаблона отчета не должна превышать
        /// </summary>
        [NotNull]
        public static string RES_TOK_10002 { get { return RC.GetStr("RES_TOK_10002"); } }
        /// <summary>
        /// Наименование шаблона не может быть пустыми
        /// </summary>
        [NotNull]
        public static string RES_TOK_10003 { get { return RC.GetStr("RES_TOK_10003"); } }
        /// <summary>
        /// Длина наименования шаблона не должна превышать
        /// </summary>
        [NotNull]
        public static string RES_TOK_10004 { get { return RC.GetStr("RES_TOK_10004"); } }
        /// <summary>
        /// Количество файлов для шаблона должно быть как минимум 1
        /// </summary>
        [NotNull]
        public static string RES_TOK_10005 { get { return RC.GetStr("RES_TOK_10005"); } }
        /// <summary>
        /// Файл отчета уже был внесен в дерево
        /// </summary>
        [NotNull]
        public static string RES_TOK_10006 { get { return RC.GetStr("RES_TOK_10006"); } }
        /// <summary>
        /// Файл шаблона уже был внесен в дерево или является родительским
        /// </summary>
        [NotNull]
        public static string RES_TOK_10007 { get { return RC.GetStr("RES_TOK_10007"); } }
        /// <summary>
        /// В реквестах существуют несуществующие файлые элементы
        /// </summary>
        [NotNull]
        public static string RES_TOK_10008 { get { return RC.GetStr("RES_TOK_10008"); } }
        /// <summary>
        /// Дубликаты узлов ключей
        /// </summary>
        [NotNull]
        public static string RES_TOK_10009 { get { return RC.GetStr("RES_TOK_10009"); } }
        /// <summary>
        /// The order of members follows a character-by-character sort of the names, so RES_TOK_1001
        /// falls between RES_TOK_10009 and RES_TOK_10010. The order has no effect at run time; keep
        /// it when inserting new keys so entries stay easy to find.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1001 { get { return RC.GetStr("RES_TOK_1001"); } }
        /// <summary>
        /// The string passed to RC.GetStr must match the property name exactly. If the property is
        /// renamed and the literal is not, callers get the text stored under the old key.
        /// </summary>
        [NotNull]
        public static string RES_TOK_10010 { get { return RC.GetStr("RES_TOK_10010"); } }
        [NotNull]
        public static string RES_TOK_10011 { get { return RC.GetStr("RES_TOK_10011"); } }
        [NotNull]
        public static string RES_TOK_10012 { get { return RC.GetStr("RES_TOK_10012"); } }
        [NotNull]
        public static string RES_TOK_10013 { get { return RC.GetStr("RES_TOK_10013"); } }
        [NotNull]
        public static string RES_TOK_10014 { get { return RC.GetStr("RES_TOK_10014"); } }
        [NotNull]
        public static string RES_TOK_10015 { get { return RC.GetStr("RES_TOK_10015"); } }
        [NotNull]
        public static string RES_TOK_10016 { get { return RC.GetStr("RES_TOK_10016"); } }
        [NotNull]
        public static string RES_TOK_10017 { get { return RC.GetStr("RES_TOK_10017"); } }
        [NotNull]
        public static string RES_TOK_10018 { get { return RC.GetStr("RES_TOK_10018"); } }
        [NotNull]
        public static string RES_TOK_10019 { get { return RC.GetStr("RES_TOK_10019"); } }
        /// <summary>
        /// Each property stores nothing in this class. Every read calls RC.GetStr again, so callers
        /// that need the same text repeatedly can hold on to the returned string.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1002 { get { return RC.GetStr("RES_TOK_1002"); } }
        [NotNull]
        public static string RES_TOK_10020 { get { return RC.GetStr("RES_TOK_10020"); } }
        [NotNull]
        public static string RES_TOK_10021 { get { return RC.GetStr("RES_TOK_10021"); } }
        [NotNull]
        public static string RES_TOK_10022 { get { return RC.GetStr("RES_TOK_10022"); } }
        [NotNull]
        public static string RES_TOK_10023 { get { return RC.GetStr("RES_TOK_10023"); } }
        [NotNull]
        public static string RES_TOK_10024 { get { return RC.GetStr("RES_TOK_10024"); } }
        [NotNull]
        public static string RES_TOK_10025 { get { return RC.GetStr("RES_TOK_10025"); } }
        [NotNull]
        public static string RES_TOK_10026 { get { return RC.GetStr("RES_TOK_10026"); } }
        [NotNull]
        public static string RES_TOK_10027 { get { return RC.GetStr("RES_TOK_10027"); } }
        [NotNull]
        public static string RES_TOK_10028 { get { return RC.GetStr("RES_TOK_10028"); } }
        [NotNull]
        public static string RES_TOK_10029 { get { return RC.GetStr("RES_TOK_10029"); } }
        /// <summary>
        /// The [NotNull] attribute promises callers a non-null result, so callers do not test for
        /// null before formatting or showing the text. Any change to how the text is obtained has
        /// to keep that promise.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1003 { get { return RC.GetStr("RES_TOK_1003"); } }
        [NotNull]
        public static string RES_TOK_10030 { get { return RC.GetStr("RES_TOK_10030"); } }
        [NotNull]
        public static string RES_TOK_10031 { get { return RC.GetStr("RES_TOK_10031"); } }
        [NotNull]
        public static string RES_TOK_10032 { get { return RC.GetStr("RES_TOK_10032"); } }
        [NotNull]
        public static string RES_TOK_10033 { get { return RC.GetStr("RES_TOK_10033"); } }
        [NotNull]
        public static string RES_TOK_10034 { get { return RC.GetStr("RES_TOK_10034"); } }
        [NotNull]
        public static string RES_TOK_10035 { get { return RC.GetStr("RES_TOK_10035"); } }
        [NotNull]
        public static string RES_TOK_10036 { get { return RC.GetStr("RES_TOK_10036"); } }
        [NotNull]
        public static string RES_TOK_10037 { get { return RC.GetStr("RES_TOK_10037"); } }
        [NotNull]
        public static string RES_TOK_10038 { get { return RC.GetStr("RES_TOK_10038"); } }
        [NotNull]
        public static string RES_TOK_10039 { get { return RC.GetStr("RES_TOK_10039"); } }
        /// <summary>
        /// A key with no summary here still needs a matching entry in the resource source behind
        /// RC. Adding only the property does not add the text.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1004 { get { return RC.GetStr("RES_TOK_1004"); } }
        [NotNull]
        public static string RES_TOK_10040 { get { return RC.GetStr("RES_TOK_10040"); } }
        [NotNull]
        public static string RES_TOK_10041 { get { return RC.GetStr("RES_TOK_10041"); } }
        [NotNull]
        public static string RES_TOK_10042 { get { return RC.GetStr("RES_TOK_10042"); } }
        [NotNull]
        public static string RES_TOK_10043 { get { return RC.GetStr("RES_TOK_10043"); } }
        [NotNull]
        public static string RES_TOK_10044 { get { return RC.GetStr("RES_TOK_10044"); } }
        [NotNull]
        public static string RES_TOK_10045 { get { return RC.GetStr("RES_TOK_10045"); } }
        [NotNull]
        public static string RES_TOK_10046 { get { return RC.GetStr("RES_TOK_10046"); } }
        [NotNull]
        public static string RES_TOK_10047 { get { return RC.GetStr("RES_TOK_10047"); } }
        [NotNull]
        public static string RES_TOK_10048 { get { return RC.GetStr("RES_TOK_10048"); } }
        [NotNull]
        public static string RES_TOK_10049 { get { return RC.GetStr("RES_TOK_10049"); } }
        [NotNull]
        public static string RES_TOK_1005 { get { return RC.GetStr("RES_TOK_1005"); } }
        [NotNull]
        public static string RES_TOK_10050 { get { return RC.GetStr("RES_TOK_10050"); } }
        [NotNull]
        public static string RES_TOK_10051 { get { return RC.GetStr("RES_TOK_10051"); } }
        [NotNull]
        public static string RES_TOK_10052 { get { return RC.GetStr("RES_TOK_10052"); } }
        [NotNull]
        public static string RES_TOK_10053 { get { return RC.GetStr("RES_TOK_10053"); } }
        [NotNull]
        public static string RES_TOK_10054 { get { return RC.GetStr("RES_TOK_10054"); } }
        [NotNull]
        public static string RES_TOK_10055 { get { return RC.GetStr("RES_TOK_10055"); } }
        [NotNull]
        public static string RES_TOK_10056 { get { return RC.GetStr("RES_TOK_10056"); } }
        [NotNull]
        public static string RES_TOK_10057 { get { return RC.GetStr("RES_TOK_10057"); } }
        [NotNull]
        public static string RES_TOK_10058 { get { return RC.GetStr("RES_TOK_10058"); } }
        [NotNull]
        public static string RES_TOK_10059 { get { return RC.GetStr("RES_TOK_10059"); } }
        [NotNull]
        public static string RES_TOK_1006 { get { return RC.GetStr("RES_TOK_1006"); } }
        [NotNull]
        public static string RES_TOK_10060 { get { return RC.GetStr("RES_TOK_10060"); } }
        [NotNull]
        public static string RES_TOK_10061 { get { return RC.GetStr("RES_TOK_10061"); } }
        [NotNull]
        public static string RES_TOK_10062 { get { return RC.GetStr("RES_TOK_10062"); } }
        [NotNull]
        public static string RES_TOK_10063 { get { return RC.GetStr("RES_TOK_10063"); } }
        [NotNull]
        public static string RES_TOK_10064 { get { return RC.GetStr("RES_TOK_10064"); } }
        [NotNull]
        public static string RES_TOK_10065 { get { return RC.GetStr("RES_TOK_10065"); } }
        [NotNull]
        public static string RES_TOK_10066 { get { return RC.GetStr("RES_TOK_10066"); } }
        [NotNull]
        public static string RES_TOK_10067 { get { return RC.GetStr("RES_TOK_10067"); } }
        [NotNull]
        public static string RES_TOK_10068 { get { return RC.GetStr("RES_TOK_10068"); } }
        [NotNull]
        public static string RES_TOK_10069 { get { return RC.GetStr("RES_TOK_10069"); } }
        [NotNull]
        public static string RES_TOK_1007 { get { return RC.GetStr("RES_TOK_1007"); } }
        [NotNull]
        public static string RES_TOK_10070 { get { return RC.GetStr("RES_TOK_10070"); } }
        [NotNull]
        public static string RES_TOK_10071 { get { return RC.GetStr("RES_TOK_10071"); } }
        [NotNull]
        public static string RES_TOK_10072 { get { return RC.GetStr("RES_TOK_10072"); } }
        [NotNull]
        public static string RES_TOK_10073 { get { return RC.GetStr("RES_TOK_10073"); } }
        [NotNull]
        public static string RES_TOK_10074 { get { return RC.GetStr("RES_TOK_10074"); } }
        [NotNull]
        public static string RES_TOK_10075 { get { return RC.GetStr("RES_TOK_10075"); } }
        [NotNull]
        public static string RES_TOK_10076 { get { return RC.GetStr("RES_TOK_10076"); } }
        [NotNull]
        public static string RES_TOK_10077 { get { return RC.GetStr("RES_TOK_10077"); } }
        [NotNull]
        public static string RES_TOK_10078 { get { return RC.GetStr("RES_TOK_10078"); } }
        [NotNull]
        public static string RES_TOK_10079 { get { return RC.GetStr("RES_TOK_10079"); } }
        [NotNull]
        public static string RES_TOK_1008 { get { return RC.GetStr("RES_TOK_1008"); } }
        [NotNull]
        public static string RES_TOK_10080 { get { return RC.GetStr("RES_TOK_10080"); } }
        [NotNull]
        public static string RES_TOK_10081 { get { return RC.GetStr("RES_TOK_10081"); } }
        [NotNull]
        public static string RES_TOK_10082 { get { return RC.GetStr("RES_TOK_10082"); } }
        [NotNull]
        public static string RES_TOK_10083 { get { return RC.GetStr("RES_TOK_10083"); } }
        [NotNull]
        public static string RES_TOK_10084 { get { return RC.GetStr("RES_TOK_10084"); } }
        [NotNull]
        public static string RES_TOK_10085 { get { return RC.GetStr("RES_TOK_10085"); } }
        [NotNull]
        public static string RES_TOK_10086 { get { return RC.GetStr("RES_TOK_10086"); } }
        [NotNull]
        public static string RES_TOK_10087 { get { return RC.GetStr("RES_TOK_10087"); } }
        [NotNull]
        public static string RES_TOK_10088 { get { return RC.GetStr("RES_TOK_10088"); } }
        [NotNull]
        public static string RES_TOK_10089 { get { return RC.GetStr("RES_TOK_10089"); } }
        /// <summary>
        /// RES_TOK_1009 sorts after RES_TOK_10089 and before RES_TOK_10090 because names are
        /// compared character by character, not by numeric value.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1009 { get { return RC.GetStr("RES_TOK_1009"); } }
        [NotNull]
        public static string RES_TOK_10090 { get { return RC.GetStr("RES_TOK_10090"); } }
        [NotNull]
        public static string RES_TOK_10091 { get { return RC.GetStr("RES_TOK_10091"); } }
        [NotNull]
        public static string RES_TOK_10092 { get { return RC.GetStr("RES_TOK_10092"); } }
        [NotNull]
        public static string RES_TOK_10093 { get { return RC.GetStr("RES_TOK_10093"); } }
        [NotNull]
        public static string RES_TOK_10094 { get { return RC.GetStr("RES_TOK_10094"); } }
        [NotNull]
        public static string RES_TOK_10095 { get { return RC.GetStr("RES_TOK_10095"); } }
        [NotNull]
        public static string RES_TOK_10096 { get { return RC.GetStr("RES_TOK_10096"); } }
        [NotNull]
        public static string RES_TOK_10097 { get { return RC.GetStr("RES_TOK_10097"); } }
        [NotNull]
        public static string RES_TOK_10098 { get { return RC.GetStr("RES_TOK_10098"); } }
        /// <summary>
        /// This is the last key in the 10000 block before the sort returns to the three-digit
        /// RES_TOK_101. New keys in the range 10100 to 10178 go after RES_TOK_101 and RES_TOK_1010,
        /// as the entries below show.
        /// </summary>
        [NotNull]
        public static string RES_TOK_10099 { get { return RC.GetStr("RES_TOK_10099"); } }
        /// <summary>
        /// Конструктор запроса печати из уже готового Stream
        /// </summary>
        [NotNull]
        public static string RES_TOK_101 { get { return RC.GetStr("RES_TOK_101"); } }
        /// <summary>
        /// Типизированный узел не имеет типизированного файлового ресурса
        /// </summary>
        [NotNull]
        public static string RES_TOK_1010 { get { return RC.GetStr("RES_TOK_1010"); } }
        /// <summary>
        /// Нет файлового ресурса для узла
        /// </summary>
        [NotNull]
        public static string RES_TOK_10100 { get { return RC.GetStr("RES_TOK_10100"); } }
        /// <summary>
        /// Нельзя удалить запись для базового шаблона печати
        /// </summary>
        [NotNull]
        public static string RES_TOK_10101 { get { return RC.GetStr("RES_TOK_10101"); } }
        /// <summary>
        /// Запись реквеста не может быть пустой
        /// </summary>
        [NotNull]
        public static string RES_TOK_10102 { get { return RC.GetStr("RES_TOK_10102"); } }
        /// <summary>
        /// Неизвестный тип объекта печати
        /// </summary>
        [NotNull]
        public static string RES_TOK_10103 { get { return RC.GetStr("RES_TOK_10103"); } }
        /// <summary>
        /// Неизвестный тип фрагмента
        /// </summary>
        [NotNull]
        public static string RES_TOK_10104 { get { return RC.GetStr("RES_TOK_10104"); } }
        /// <summary>
        /// Тип объекта фрагмента отсутствует в типах печати реквеста
        /// </summary>
        [NotNull]
        public static string RES_TOK_10105 { get { return RC.GetStr("RES_TOK_10105"); } }
        /// <summary>
        /// Тип объекта фрагмента не находится в типизированном коде отчета реквеста
        /// </summary>
        [NotNull]
        public static string RES_TOK_10106 { get { return RC.GetStr("RES_TOK_10106"); } }
        /// <summary>
        /// Свойства фрагмента некорректны
        /// </summary>
        [NotNull]
        public static string RES_TOK_10107 { get { return RC.GetStr("RES_TOK_10107"); } }
        /// <summary>
        /// Нельзя установить новый корневой фрагмент! Он уже существует
        /// </summary>
        [NotNull]
        public static string RES_TOK_10108 { get { return RC.GetStr("RES_TOK_10108"); } }
        /// <summary>
        /// Измененный корень объекта не является базовым для удаленного файлового элемента
        /// </summary>
        [NotNull]
        public static string RES_TOK_10109 { get { return RC.GetStr("RES_TOK_10109"); } }
        /// <summary>
        /// Путь
        /// </summary>
        [NotNull]
        public static string RES_TOK_1011 { get { return RC.GetStr("RES_TOK_1011"); } }
        /// <summary>
        /// Тип инициатора запроса не определен
        /// </summary>
        [NotNull]
        public static string RES_TOK_10110 { get { return RC.GetStr("RES_TOK_10110"); } }
        /// <summary>
        /// Недопустимый тип инициатора запроса
        /// </summary>
        [NotNull]
        public static string RES_TOK_10111 { get { return RC.GetStr("RES_TOK_10111"); } }
        /// <summary>
        /// Идентификатор сервера не может быть пустым
        /// </summary>
        [NotNull]
        public static string RES_TOK_10112 { get { return RC.GetStr("RES_TOK_10112"); } }
        /// <summary>
        /// С сервера не было получено печатных форм
        /// </summary>
        [NotNull]
        public static string RES_TOK_10113 { get { return RC.GetStr("RES_TOK_10113"); } }
        /// <summary>
        /// Печатная форма у запроса не задана
        /// </summary>
        [NotNull]
        public static string RES_TOK_10114 { get { return RC.GetStr("RES_TOK_10114"); } }
        /// <summary>
        /// запись с повторяющимся кодом шаблона
        /// </summary>
        [NotNull]
        public static string RES_TOK_10115 { get { return RC.GetStr("RES_TOK_10115"); } }
        /// <summary>
        /// Код шаблона отчёта определяет документ, однозначно определяющий шаблон  отчёта. Код нужно указывать обязательно, в нём можно задать любые английские буквы в прописном или строчном написании, а также арабские цифры, символы подчёркивания.
        /// </summary>
        [NotNull]
        public static string RES_TOK_10116 { get { return RC.GetStr("RES_TOK_10116"); } }
        /// <summary>
        /// Переопределенная папка шаблонов отчетов не может быть пустой
        /// </summary>
        [NotNull]
        public static string RES_TOK_10117 { get { return RC.GetStr("RES_TOK_10117"); } }
        /// <summary>
        /// Типизированный код шаблона не может быть пустым
        /// </summary>
        [NotNull]
        public static string RES_TOK_10118 { get { return RC.GetStr("RES_TOK_10118"); } }
        /// <summary>
        /// Отсутствует валидное переопределение для библиотеки Core.Rpt
        /// </summary>
        [NotNull]
        public static string RES_TOK_10119 { get { return RC.GetStr("RES_TOK_10119"); } }
        /// <summary>
        /// Файл  файл
        /// </summary>
        [NotNull]
        public static string RES_TOK_1012 { get { return RC.GetStr("RES_TOK_1012"); } }
        /// <summary>
        /// Имя переопределенной папки не может быть пустым
        /// </summary>
        [NotNull]
        public static string RES_TOK_10120 { get { return RC.GetStr("RES_TOK_10120"); } }
        /// <summary>
        /// Переопределенная папка для выгрузки файлов не может быть пустой
        /// </summary>
        [NotNull]
        public static string RES_TOK_10121 { get { return RC.GetStr("RES_TOK_10121"); } }
        /// <summary>
        /// Отсутствует файл отчета с кодом {0}, типом {1} по заданному пути: {2}
        /// </summary>
        [NotNull]
        public static string RES_TOK_10122 { get { return RC.GetStr("RES_TOK_10122"); } }
        /// <summary>
        /// Недостаточно информации для того, чтобы определить путь или имя отчета
        /// </summary>
        [NotNull]
        public static string RES_TOK_10123 { get { return RC.GetStr("RES_TOK_10123"); } }
        /// <summary>
        /// Нельзя делать выгрузку двух и более отчетов, у которых не заполнено определение для пути или имени файла
        /// </summary>
        [NotNull]
        public static string RES_TOK_10124 { get { return RC.GetStr("RES_TOK_10124"); } }
        /// <summary>
        /// Папка
        /// </summary>
        [NotNull]
        public static string RES_TOK_10125 { get { return RC.GetStr("RES_TOK_10125"); } }
        /// <summary>
        /// Не задано имя файла отчета
        /// </summary>
        [NotNull]
        public static string RES_TOK_10126 { get { return RC.GetStr("RES_TOK_10126"); } }
        /// <summary>
        /// Запрещенный тип элемента архива
        /// </summary>
        [NotNull]
        public static string RES_TOK_10127 { get { return RC.GetStr("RES_TOK_10127"); } }
        /// <summary>
        /// Шаблон отчета
        /// </summary>
        [NotNull]
        public static string RES_TOK_10128 { get { return RC.GetStr("RES_TOK_10128"); } }
        /// <summary>
        /// Отсутствует валидное переопределение проекта в Web.config (PackageOverride)
        /// </summary>
        [NotNull]
        public static string RES_TOK_10129 { get { return RC.GetStr("RES_TOK_10129"); } }
        /// <summary>
        /// Добавление
        /// </summary>
        [NotNull]
        public static string RES_TOK_1013 { get { return RC.GetStr("RES_TOK_1013"); } }
        /// <summary>
        /// Отсутствует корневой файловый элемент
        /// </summary>
        [NotNull]
        public static string RES_TOK_10130 { get { return RC.GetStr("RES_TOK_10130"); } }
        /// <summary>
        /// Неизвестный тип файлового ресурса
        /// </summary>
        [NotNull]
        public static string RES_TOK_10131 { get { return RC.GetStr("RES_TOK_10131"); } }
        /// <summary>
        /// Непустой родительский элемент не может быть директорией
        /// </summary>
        [NotNull]
        public static string RES_TOK_10132 { get { return RC.GetStr("RES_TOK_10132"); } }
        /// <summary>
        /// Родитель дочернего элемента не направлен на данный элемент
        /// </summary>
        [NotNull]
        public static string RES_TOK_10133 { get { return RC.GetStr("RES_TOK_10133"); } }
        /// <summary>
        /// Дочерний файловый элемент не относится к коллекции родительского элемента
        /// </summary>
        [NotNull]
        public static string RES_TOK_10134 { get { return RC.GetStr("RES_TOK_10134"); } }
        /// <summary>
        /// Неполный корень шаблона, отсутствует TemplateRoot
        /// </summary>
        [NotNull]
        public static string RES_TOK_10135 { get { return RC.GetStr("RES_TOK_10135"); } }
        /// <summary>
        /// Неполный корень шаблона, отсутствует TemplateRootGuid
        /// </summary>
        [NotNull]
        public static string RES_TOK_10136 { get { return RC.GetStr("RES_TOK_10136"); } }
        /// <summary>
        /// Неполный корень шаблона, отсутствует TemplateCode
        /// </summary>
        [NotNull]
        public static string RES_TOK_10137 { get { return RC.GetStr("RES_TOK_10137"); } }
        /// <summary>
        /// Отсутствует файл шаблона
        /// </summary>
        [NotNull]
        public static string RES_TOK_10138 { get { return RC.GetStr("RES_TOK_10138"); } }
        /// <summary>
        /// Типизированный код шаблона не распознан
        /// </summary>
        [NotNull]
        public static string RES_TOK_10139 { get { return RC.GetStr("RES_TOK_10139"); } }
        /// <summary>
        /// Восстановление произвольного шаблона
        /// </summary>
        [NotNull]
        public static string RES_TOK_1014 { get { return RC.GetStr("RES_TOK_1014"); } }
        /// <summary>
        /// Конструктор запроса печати с наличием ссылки на сервер печати
        /// </summary>
        [NotNull]
        public static string RES_TOK_10140 { get { return RC.GetStr("RES_TOK_10140"); } }
        /// <summary>
        /// В запросе на печать не указан сервер печати
        /// </summary>
        [NotNull]
        public static string RES_TOK_10141 { get { return RC.GetStr("RES_TOK_10141"); } }
        /// <summary>
        /// Конструктор реквеста печати с указанием формата экспорта
        /// </summary>
        [NotNull]
        public static string RES_TOK_10142 { get { return RC.GetStr("RES_TOK_10142"); } }
        /// <summary>
        /// Не указан формат экспорта отчета
        /// </summary>
        [NotNull]
        public static string RES_TOK_10143 { get { return RC.GetStr("RES_TOK_10143"); } }
        /// <summary>
        /// Конструктор реквеста печати с указанием объектов печати
        /// </summary>
        [NotNull]
        public static string RES_TOK_10144 { get { return RC.GetStr("RES_TOK_10144"); } }
        /// <summary>
        /// В выходных данных реквеста присутствуют пустые или непинятные печатные формы
        /// </summary>
        [NotNull]
        public static string RES_TOK_10145 { get { return RC.GetStr("RES_TOK_10145"); } }
        /// <summary>
        /// Конструктор реквеста печати с указанием параметров
        /// </summary>
        [NotNull]
        public static string RES_TOK_10146 { get { return RC.GetStr("RES_TOK_10146"); } }
        /// <summary>
        /// В параметрах реквеста встречены коллизии коренных объектов
        /// </summary>
        [NotNull]
        public static string RES_TOK_10147 { get { return RC.GetStr("RES_TOK_10147"); } }
        /// <summary>
        /// Коллекция параметров реквеста не может быть пустой
        /// </summary>
        [NotNull]
        public static string RES_TOK_10148 { get { return RC.GetStr("RES_TOK_10148"); } }
        /// <summary>
        /// Коллекция параметров реквеста не может пустой
        /// </summary>
        [NotNull]
        public static string RES_TOK_10149 { get { return RC.GetStr("RES_TOK_10149"); } }
        /// <summary>
        /// Удаление
        /// </summary>
        [NotNull]
        public static string RES_TOK_1015 { get { return RC.GetStr("RES_TOK_1015"); } }
        /// <summary>
        /// Реквест с параметрами, которые уже присутствуют для шаблона
        /// </summary>
        [NotNull]
        public static string RES_TOK_10150 { get { return RC.GetStr("RES_TOK_10150"); } }
        /// <summary>
        /// Конструктор реквеста печати с указанием пути выгрузки
        /// </summary>
        [NotNull]
        public static string RES_TOK_10151 { get { return RC.GetStr("RES_TOK_10151"); } }
        /// <summary>
        /// Конструктор печатной формы отчета
        /// </summary>
        [NotNull]
        public static string RES_TOK_10152 { get { return RC.GetStr("RES_TOK_10152"); } }
        /// <summary>
        /// Идентификатор не может быть пустым
        /// </summary>
        [NotNull]
        public static string RES_TOK_10153 { get { return RC.GetStr("RES_TOK_10153"); } }
        /// <summary>
        /// Наименование не может быть пустым или состоять из одних пробелов
        /// </summary>
        [NotNull]
        public static string RES_TOK_10154 { get { return RC.GetStr("RES_TOK_10154"); } }
        /// <summary>
        /// Вид печатаемого объекта не может быть нулевым
        /// </summary>
        [NotNull]
        public static string RES_TOK_10155 { get { return RC.GetStr("RES_TOK_10155"); } }
        /// <summary>
        /// Основной фрагмент не может быть пустым
        /// </summary>
        [NotNull]
        public static string RES_TOK_10156 { get { return RC.GetStr("RES_TOK_10156"); } }
        /// <summary>
        /// Набор файлов печатаемого объекта не может быть пустым
        /// </summary>
        [NotNull]
        public static string RES_TOK_10157 { get { return RC.GetStr("RES_TOK_10157"); } }
        /// <summary>
        /// Внешний идентификатор для сервера печати не может быть нулевым
        /// </summary>
        [NotNull]
        public static string RES_TOK_10158 { get { return RC.GetStr("RES_TOK_10158"); } }
        /// <summary>
        /// Коллекция зависимостей сервера печати не может быть пустой
        /// </summary>
        [NotNull]
        public static string RES_TOK_10159 { get { return RC.GetStr("RES_TOK_10159"); } }
        /// <summary>
        /// Поступил запрос на удаление корневой записи
        /// </summary>
        [NotNull]
        public static string RES_TOK_1016 { get { return RC.GetStr("RES_TOK_1016"); } }
        /// <summary>
        /// Коллекция печатной формы не может быть пустой
        /// </summary>
        [NotNull]
        public static string RES_TOK_10160 { get { return RC.GetStr("RES_TOK_10160"); } }
        /// <summary>
        /// Конструктор результата рендеринга (печати)
        /// </summary>
        [NotNull]
        public static string RES_TOK_10161 { get { return RC.GetStr("RES_TOK_10161"); } }
        /// <summary>
        /// -ая печатная форма на обработке сервера печати
        /// </summary>
        [NotNull]
        public static string RES_TOK_10162 { get { return RC.GetStr("RES_TOK_10162"); } }
        /// <summary>
        /// Все печатные формы уже были обработаны сервером
        /// </summary>
        [NotNull]
        public static string RES_TOK_10163 { get { return RC.GetStr("RES_TOK_10163"); } }
        /// <summary>
        /// Ошибка сервера печати: логирования отчета не было добавлено
        /// </summary>
        [NotNull]
        public static string RES_TOK_10164 { get { return RC.GetStr("RES_TOK_10164"); } }
        /// <summary>
        /// Экспортируемые байты отчета не могут быть нулевыми
        /// </summary>
        [NotNull]
        public static string RES_TOK_10165 { get { return RC.GetStr("RES_TOK_10165"); } }
        /// <summary>
        /// Time-out, если в течение заданного интервала не поступило никакого ответа от сервера печати
        /// </summary>
        [NotNull]
        public static string RES_TOK_10166 { get { return RC.GetStr("RES_TOK_10166"); } }
        /// <summary>
        /// Non-Service exception, если запрос сервера печати завершился с ошибкой
        /// </summary>
        [NotNull]
        public static string RES_TOK_10167 { get { return RC.GetStr("RES_TOK_10167"); } }
        /// <summary>
        /// Конструктор полуфабриката запроса отчета для подготовки его к формированию запроса
        /// </summary>
        [NotNull]
        public static string RES_TOK_10168 { get { return RC.GetStr("RES_TOK_10168"); } }
        /// <summary>
        /// Неполный полуфабрикат запроса, отсутствует Rpk
        /// </summary>
        [NotNull]
        public static string RES_TOK_10169 { get { return RC.GetStr("RES_TOK_10169"); } }
        /// <summary>
        /// Поступил запрос на удаление родительского файла
        /// </summary>
        [NotNull]
        public static string RES_TOK_1017 { get { return RC.GetStr("RES_TOK_1017"); } }
        /// <summary>
        /// Неполный полуфабрикат запроса, отсутствует Rpt
        /// </summary>
        [NotNull]
        public static string RES_TOK_10170 { get { return RC.GetStr("RES_TOK_10170"); } }
        /// <summary>
        /// Неполный полуфабрикат запроса, отсутствует ФайлРесурс
        /// </summary>
        [NotNull]
        public static string RES_TOK_10171 { get { return RC.GetStr("RES_TOK_10171"); } }
        /// <summary>
        /// Неполный полуфабрикат запроса, не присутствует тип отчета
        /// </summary>
        [NotNull]
        public static string RES_TOK_10172 { get { return RC.GetStr("RES_TOK_10172"); } }
        /// <summary>
        /// Неполный полуфабрикат запроса, родительский элемент для файлового элемента не может быть пустым
        /// </summary>
        [NotNull]
        public static string RES_TOK_10173 { get { return RC.GetStr("RES_TOK_10173"); } }
        /// <summary>
        /// Неполный полуфабрикат запроса, отсутствует Rpcd
        /// </summary>
        [NotNull]
        public static string RES_TOK_10174 { get { return RC.GetStr("RES_TOK_10174"); } }
        /// <summary>
        /// Неполный полуфабрикат запроса, отсутствует объект печати
        /// </summary>
        [NotNull]
        public static string RES_TOK_10175 { get { return RC.GetStr("RES_TOK_10175"); } }
        /// <summary>
        /// Неполный полуфабрикат запроса, отсутствует носитель
        /// </summary>
        [NotNull]
        public static string RES_TOK_10176 { get { return RC.GetStr("RES_TOK_10176"); } }
        /// <summary>
        /// Неполный полуфабрикат запроса, отсутствует тип файлового ресурса полуфабриката
        /// </summary>
        [NotNull]
        public static string RES_TOK_10177 { get { return RC.GetStr("RES_TOK_10177"); } }
        /// <summary>
        /// Неполный полуфабрикат запроса, родительский элемент для файла не может быть неназначенным
        /// </summary>
        [NotNull]
        public static string RES_TOK_10178 { get { return RC.GetStr("RES_TOK_10178"); } }
    }
}
