using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Core.Data.Estimation;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The group picker's tree (GroupingTreePresenter builds it with GroupingTreeItem.FromGroupingDoc from the
    /// estimate's groups): how a group shows depends on where it came from.
    /// </summary>
    public class GroupingTreeItemTests
    {
        /// <summary>EstimateBuilder's blank program state, with the translator the program's state holds.</summary>
        sealed class StateWithTranslator : RealProxy
        {
            readonly IXm8State _blank = EstimateBuilder.State();
            StateWithTranslator() : base(typeof(IXm8State)) { }

            public static IXm8State Make() => (IXm8State)new StateWithTranslator().GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "get_Translator")
                    return new ReturnMessage(new Translator(_blank), null, 0, call.LogicalCallContext, call);
                return RemotingServices.GetRealProxy(_blank).Invoke(msg);
            }
        }

        [Fact]
        public void SketchGroupsShowAsFoldersWithChildrenAndAsSketchesWithout()
        {
            var level = new GroupingDoc { Code = "MAIN", Desc = "MAIN", ID = 1, Source = GroupingSource.Sketch };
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "KITCHEN", ID = 2, Source = GroupingSource.Sketch };
            var listed = new GroupingDoc { Code = "DEBRIS", Desc = "DEBRIS", ID = 3 };
            level.AddBefore(null, room);
            level.AddBefore(null, listed);

            var item = GroupingTreeItem.FromGroupingDoc(level, StateWithTranslator.Make(), new GroupMarks());

            Assert.True(item.IsFolder);
            Assert.False(item.IsSketch);
            Assert.Equal(2, item.ChildItems.Count);
            Assert.True(item.ChildItems[0].IsSketch);
            Assert.False(item.ChildItems[0].IsFolder);
            // A list group without dimensions is a plain folder.
            Assert.True(item.ChildItems[1].IsFolder);
            Assert.False(item.ChildItems[1].IsDimensioned);
        }
    }
}
