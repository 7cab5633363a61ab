/*
 * Holds comment text, a default comment, a title and save and edit flags, with a 32767 character
 * limit by default and the ICoreState passed in.
 */
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class AddCommentsModel : IModel
    {
        [CanBeNull]
        private string _defaultComments;

        public AddCommentsModel([NotNull] ICoreState state)
        {
            MaxCommentLength = 32767;
            State = state;
        }

        public bool AllowChangesToDefault { get; set; }

        [CanBeNull]
        public string Comments { get; set; }

        [CanBeNull]
        public string DefaultComments
        {
            get { return _defaultComments; }
            set
            {
                // The flag is set only when a default already existed. The first assignment over
                // null leaves it false, while any later one, even of the same text, sets it true,
                // and nothing resets it.
                if (_defaultComments != null)
                    DefaultCommentsChanged = true;

                _defaultComments = value;
            }
        }

        public bool DefaultCommentsChanged { get; private set; }

        public int MaxCommentLength { get; set; }

        [CanBeNull]
        public string Title { get; set; }

        public bool SaveChanges { get; set; }

        [NotNull]
        internal ICoreState State { get; private set; }
    }
}
