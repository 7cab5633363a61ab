/*
 * Holds the rendered pieces of one Gantt chart image (header, body and left column as WPF
 * RenderTargetBitmap objects), along with optional PDF bytes and a file path and name. It has no
 * logic: each property reads and writes its backing field directly.
 */
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Data;
using System.Windows.Threading;
using Ixrerio.Data.Res;
using Core.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjMan
{
    public class GanttChartRenderTargetBitmaps
    {
        private RenderTargetBitmap m_Header;
        private RenderTargetBitmap m_Body;
        private RenderTargetBitmap m_Left;
        private byte[] m_ScheduleDetailPDF;
        private string m_FilePath;
        private string m_FileName;

        [NotNull]
        public RenderTargetBitmap Header
        {
            get { return m_Header; }
            set { m_Header = value; }
        }

        [NotNull]
        public RenderTargetBitmap Body
        {
            get { return m_Body; }
            set { m_Body = value; }
        }

        [NotNull]
        public RenderTargetBitmap Left
        {
            get { return m_Left; }
            set { m_Left = value; }
        }

        /// <summary>
        /// The only member marked CanBeNull. The NotNull marks on the others are annotations only,
        /// and no setter here checks for null.
        /// </summary>
        [CanBeNull]
        public byte[] ScheduleDetailPDF
        {
            get { return m_ScheduleDetailPDF; }
            set { m_ScheduleDetailPDF = value; }
        }

        [NotNull]
        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        [NotNull]
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }
    }
}
