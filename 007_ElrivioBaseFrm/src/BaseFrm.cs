/*
 * Base form whose window paints composited, drawing child controls double-buffered to reduce
 * flicker.
 */
using System.Windows.Forms;

namespace Elrivio.BaseFrm
{
    public class BaseFrm : Form
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams baseParams = base.CreateParams;
                // OR-ing keeps extended styles the base form already set.
                baseParams.ExStyle |= 0x02000000;   // Turn on WS_EX_COMPOSITED

                return baseParams;
            }
        }
    }
}
