/*
 * UIString resolves its key through RC.GetStr by overriding GetString from Core.Sys.UIStringBase.
 */
namespace Core.Data.Res
{
    public class UIString : Core.Sys.UIStringBase
    {
        public UIString(string key) : base(key)
        {
        }

        public UIString()
        {
        }

        protected override string GetString(string key)
        {
            return RC.GetStr(key);
        }
    }
}
