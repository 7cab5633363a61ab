/*
 * Free-text filter rule whose label is the text itself; adding or removing it adds or removes that
 * search string on the model.
 */
namespace Shared.Models.Filter
{
    public class TextFilterRule : FilterRule
    {
        public override RuleType Type { get { return RuleType.Text; } }
        public override string DisplayName { get { return Text; } }
        public string Text { get; private set; }

        public TextFilterRule(string text)
        {
            Text = text;
        }

        public override bool Equals(FilterRule rule)
        {
            // Equal only to another text rule with the identical string, compared ordinally.
            return (rule as TextFilterRule)?.Text == Text;
        }

        public override void AddToModel(ProjectFilterModel model)
        {
            model.AddSearchString(Text);
        }

        public override void RemoveFromModel(ProjectFilterModel model)
        {
            model.RemoveSearchString(Text);
        }
    }
}
