/*
 * Holds a value of any type paired with an ABLargeObjectType tag, set through the constructor or
 * the properties. The parameterless constructor leaves the tag at its default and the data null.
 */
namespace Jalterel.Core.Project.AnswerBase
{
    public class ABLargeObject
    {
        private ABLargeObjectType _type;
        private object _data;

        public ABLargeObject()
        {
        }

        public ABLargeObject(ABLargeObjectType type, object data)
        {
            _type = type;
            _data = data;
        }

        public ABLargeObjectType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public object Data
        {
            get { return _data; }
            set { _data = value; }
        }
    }
}
