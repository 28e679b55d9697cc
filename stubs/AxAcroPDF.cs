// Stand-in for the Acrobat Reader ActiveX control (AxAcroPDFLib.AxAcroPDF) that MainForm places:
// there is no COM and no Acrobat here. It keeps the members MainForm calls and shows the name of
// the file last loaded, so the diagram MainForm picks can be seen.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxAcroPDFLib
{
    public class AxAcroPDF : Label, ISupportInitialize
    {
        public AxAcroPDF()
        {
            TextAlign = ContentAlignment.MiddleCenter;
            BorderStyle = BorderStyle.FixedSingle;
        }

        public string src { get; set; }

        public AxHost.State OcxState { get; set; }

        public bool LoadFile(string fileName)
        {
            Text = fileName;
            return true;
        }

        public void setShowToolbar(bool on)
        {
        }

        public void setView(string viewMode)
        {
        }

        public void setCurrentPage(int n)
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
