using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace AlmeVo.Utils
{
    /// <summary>
    /// Adapter between one model property and one control property. It re-raises the model's change
    /// as "Data" on the control's thread, so WinForms reads the value there.
    /// </summary>
    public class ThreadSafeBinding : INotifyPropertyChanged
    {
        private readonly Control control;
        //The source this binding takes the value from.
        private readonly object dataSource;
        //The property this binding reads its value from.
        private readonly string dataMember;
        //Since we have to reflect property changes, we save the property we are reading from.
        private readonly PropertyInfo property;
        private event PropertyChangedEventHandler notify;
        public ThreadSafeBinding(Control ctrl, string propertyName, object source, string sourceMember)
        {
            control = ctrl;
            dataSource = source;
            dataMember = sourceMember;
            property = dataSource.GetType().GetProperty(dataMember);
            if (property == null) throw new ArgumentException("Property " + dataMember + " does not exist.");

            // Through this subscription the source holds a reference to the binding until the
            // control is disposed, so a source that outlives the form no longer reaches it.
            if (dataSource is INotifyPropertyChanged src)
            {
                src.PropertyChanged += source_PropertyChanged;
                control.Disposed += (sender, e) => src.PropertyChanged -= source_PropertyChanged;
            }

            // "Data" must match the public property name below, or the binding fails.
            control.DataBindings.Add(propertyName, this, "Data");
        }
        private void source_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == dataMember)
            {
                if (control.InvokeRequired)
                {
                    // Invoke is synchronous: the raising thread waits until the control has
                    // re-read the value.
                    control.Invoke(new PropertyChangedEventHandler(Notify), new object[] { sender, e });
                }
                else Notify(sender, e);
            }
        }
        private void Notify(object sender, PropertyChangedEventArgs e)
        {
            notify?.Invoke(this, new PropertyChangedEventArgs("Data"));
            DataChanged?.Invoke(this, EventArgs.Empty);
        }
        public object Data
        {
            get
            {
                if (property != null) return property.GetValue(dataSource, null);
                else return null;
            }
        }
        /// <summary>
        /// Raised with PropertyChanged("Data"): Mono's binding listens only for this event.
        /// </summary>
        public event EventHandler DataChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { notify += value; }
            remove { notify -= value; }
        }
    }
}
