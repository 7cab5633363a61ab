/*
 * Drives the editing of one price-list item tag the way the item view does, against a program
 * state faked with a remoting proxy. PLStateFake answers every interface call with a default
 * value, so the price-list data can take it as its state and load a blank list. The test adds one
 * item with a single tag and builds the tag list's presenter and the tag's presenter. It types a
 * messy value and checks that the standardized value appears both on the presenter and on the
 * item's stored tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Core.Data;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.PL.Model;
using Ixrerio.MP.PL.Presenter;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    public class TagEditingTests
    {
        /// <summary>
        /// The program's state as the price-list data meets it: every lock is granted, every interface
        /// answers with defaults.
        /// </summary>
        sealed class PLStateFake : RealProxy
        {
            /// <summary>
            /// Private, so instances come only from Make and each one is used as its transparent
            /// proxy.
            /// </summary>
            PLStateFake(Type type) : base(type) { }

            /// <summary>
            /// Every call made on the returned T lands in Invoke below.
            /// </summary>
            public static T Make<T>() => (T)new PLStateFake(typeof(T)).GetTransparentProxy();

            /// <summary>
            /// Picks the result by return type. ConstructICopy returns this same proxy. A bool is
            /// true except for IsAvailable. IEnumerable&lt;X&gt; gets an empty X array. Any other
            /// interface gets a new fake, so chained getters keep working. A value type gets its
            /// default, such as 0 for int. Strings, other classes and void get null.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                var args = call.Args;
                var ret = method.ReturnType;
                object result = null;
                if (method.Name == "ConstructICopy")
                    result = GetTransparentProxy();
                else if (ret == typeof(bool))
                    result = method.Name != "IsAvailable";
                else if (ret.IsGenericType && ret.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    result = Array.CreateInstance(ret.GetGenericArguments()[0], 0);
                else if (ret.IsInterface)
                    result = new PLStateFake(ret).GetTransparentProxy();
                else if (ret.IsValueType && ret != typeof(void))
                    result = Activator.CreateInstance(ret);
                // A value-type out argument arrives as null, so it is filled with its default (an
                // out int becomes 0). Reference-type outs stay null.
                var ps = method.GetParameters();
                for (int i = 0; i < ps.Length; i++)
                    if (ps[i].IsOut && args[i] == null && ps[i].ParameterType.GetElementType().IsValueType)
                        args[i] = Activator.CreateInstance(ps[i].ParameterType.GetElementType());
                // The filled args go back as out arguments, which is how the caller's out
                // variables get set.
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void AnEditedTagValueIsStandardizedAndSavedToThePriceListItem()
        {
            var doc = new PLDoc();
            doc.PLInfo.Name = "Seattle";
            var pl = new PriceList(doc);
            var data = new PL_Data2();
            string reason = null;
            // The fake state is handed over before the list is loaded. reason carries any failure
            // text into the assertion message.
            Assert.True(data.SetXm8State(PLStateFake.Make<IXm8State>(), ref reason), reason);
            Assert.True(data.LoadPL(pl, false, ref reason), reason);
            // A null return means the add succeeded, and idx is the new item's index.
            Assert.Null(data.AddItm(out int idx, null, "FRM", "2X4X8"));
            Itm_Context item = data.GetItm(idx);
            // Gives the item one tag, the one later looked up by the name SKFRWD.
            item.SetPLItemTags(new TagCollection("SKFRWD|0|B"));

            // As the price-list item view does: the tag list's presenter, one presenter per tag.
            var tags = new TagCollectionPresenter(new TagCollectionModel(pl, item, false));
            // Initialized builds the per-tag presenters that TagPresenters enumerates.
            tags.Initialized();
            var list = new List<TagPresenter>();
            // TagPresenters is an enumerator rather than an enumerable, so it is drained with
            // MoveNext.
            for (var e = tags.TagPresenters; e.MoveNext(); ) list.Add(e.Current);
            TagPresenter tag = Assert.Single(list);

            // Trace: "c, a,B,a" is trimmed and upper-cased to C,A,B,A, the duplicate A is dropped,
            // and the rest is sorted to A,B,C.
            tag.TagValue = "c, a,B,a";
            // Calls TagChanged after setting the value, as the view does after an edit; the two
            // assertions below expect the standardized value on the presenter and on the item.
            tag.TagChanged();

            Assert.Equal("A,B,C", tag.TagValue);
            Assert.Equal("A,B,C", item.PLItemTags.GetTagByName("SKFRWD").TagStringValue);
        }
    }
}
