using System.Windows;
using Microsoft.Win32;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Reporting;
using Sketch.Interface;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;
using Ixrerio.MP.CovLoss;
using Ixrerio.MP.Global;
using Ixrerio.MP.PL;
using Ixrerio.Rpt.PLAB;
using Ixrerio.UI.Global;
using Ixrerio.UI.ProjPLShared;

namespace Ixrerio.UI.PLControls
{
    /// <summary>
    /// Item Activity of PL
    /// 활동내용 화면
    /// </summary>
    public partial class ItemActivity : PLScreen
    {
        //최대급여월액
        private static readonly decimal MAX_WAGE = 999999.99M;
        //최대신체손해배상금
        private static readonly decimal MAX_EQU = 9999999.99M;

        /// <summary>
        /// 활동 구분 변경시 발생 이벤트
        /// </summary>
        /// <param name="isRef">기존과 같은 대상 여부</param>
        public delegate void ActTypeChgDelegate(bool isRef);
    }

    /// <summary>
    /// 화면 상태
    /// </summary>
    internal class ItmActScrState : ItmScrState
    {
        /// <summary>
        /// 선택된 대인사항
        /// </summary>
        public string[] SelAsms;
        /// <summary>
        /// 포커스 대인사항
        /// </summary>
        public string FocusAsm;
        /// <summary>
        /// 선택된 조세공과금
        /// </summary>
        public string[] SelTaxes;
        /// <summary>
        /// 포커스 조세공과금
        /// </summary>
        public string FocusTax;
        /// <summary>
        /// 선택된 탭
        /// </summary>
        public int SelTab;
        /// <summary>
        /// 선택된 청구최고액
        /// </summary>
        public int SelJuris;
    }
}
