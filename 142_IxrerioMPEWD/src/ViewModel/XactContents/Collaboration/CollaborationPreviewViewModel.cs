/*
 * Defines a dialog view model whose only state is an HTML string for a web-browser preview and
 * whose initialization does nothing. It also declares two plain types: an argument object that
 * pairs a key and a target object with a callback taking a sequence of commands, and an IModel
 * implementation with no members.
 */
using System;
using Core.Data;
using System.Collections.Generic;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;

namespace Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration
{
    /// <summary>
    /// 视图基类：<see cref="Ixrerio.MP.EWD.View.XactContents.Collaboration.CollaborationPreviewView"/>。
    /// </summary>
    public class CollaborationPreviewViewModel : PresenterDialog<IModel>
    {
        /// <summary>
        /// 构造方法。
        /// </summary>
        /// <param name="model"></param>
        public CollaborationPreviewViewModel(IModel model)
            : base(model)
        {
        }

        /// <summary>
        /// 显示在 WebBrowser 中的 Html 文本。
        /// </summary>
        public string PreviewHtml { get; set; }

        #region 重写 PresenterBase 的方法

        /// <summary>
        /// 初始化。
        /// </summary>
        public override void Initialized()
        {
        }

        #endregion
    }

    public class ProvideCommandForKeyCommandArg
    {
        public Key Key;

        /// <summary>
        /// Receives a sequence of commands; nothing in this class calls it.
        /// </summary>
        public Action<IEnumerable<ICommand>> CommandsHandler;

        public Object Target;
    }

    public class DummyModel : IModel
    {

    }

}
