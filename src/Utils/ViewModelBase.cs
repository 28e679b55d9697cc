/*
 * Adds a public nesting counter that makes IsUpdating true while BeginUpdate calls outnumber
 * EndUpdate calls; unlike the base batching, it neither raises nor defers any events.
 */
using AlmeVo.Utils;

namespace AlmeVo.Utils
{
    public class ViewModelBase : NotifyPropertyChangedBase
    {
        private int _update;

        public void BeginUpdate()
        {
            _update++;
        }

        public void EndUpdate()
        {
            _update--;
        }

        public bool IsUpdating
        {
            get
            {
                return _update > 0;
            }
        }
    }
}
