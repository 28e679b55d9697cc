/*
 * Implements INotifyPropertyChanged with optional batching. Between BeginPropertiesUpdate and the
 * matching EndPropertiesUpdate, changed names are collected without repeats. When the outermost
 * batch ends, each collected name is raised once. Batches nest through a counter, so Begin and End
 * calls must be balanced. A change reported while no handler is attached is dropped, not stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace AlmeVo.Utils
{
    /// <summary>
    /// It is the required to be derived from this calss to use convenient NotifyPropertyChanges methods (e.g. OnPropertyChange(p => p.PropertyName)).
    /// </summary>
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        /// <summary>
        /// A set, so a property changed several times in one batch raises one event. A HashSet
        /// gives no ordering, so batched events may not follow the order of the changes.
        /// </summary>
        private readonly HashSet<string> _storedPropertyNames = new HashSet<string>();
        private PropertyInfo[] _propertyInfo;
        private int _updateLock;

        /// <summary>
        /// Fired when the value of a property changes.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With one batch open, calling this for "A" twice and for "B" once stores just {A, B} for
        /// later.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (_updateLock == 0)
                {
                    OnPropertyChangedInt(propertyName);
                }
                else
                {
                    if (!_storedPropertyNames.Contains(propertyName))
                    {
                        _storedPropertyNames.Add(propertyName);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the name from a lambda such as p =&gt; p.Name through
        /// ExpressionUtils.GetPropertyName.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T, object>> expression)
        {
            OnPropertyChanged(ExpressionUtils.GetPropertyName(expression));
        }

        /// <summary>
        /// Both immediate and batched notifications go through this method, so an override changes
        /// how both are raised.
        /// </summary>
        protected virtual void OnPropertyChangedInt(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Calls are removed from builds without the DEBUG symbol. The public property list is
        /// cached on the first call and matched by name only.
        /// </summary>
        [Conditional("DEBUG")]
        protected void CheckPropertyExists(string propertyName)
        {
            if (_propertyInfo == null)
            {
                _propertyInfo = GetType().GetProperties();
            }

            if (!_propertyInfo.Any(p => p.Name == propertyName))
            {
                throw new ArgumentException(string.Format("Property '{0}' není ve třídě '{1}' deklarována.", propertyName, GetType()), "propertyName");
            }
        }

        protected void BeginPropertiesUpdate()
        {
            _updateLock++;
        }

        protected void EndPropertiesUpdate()
        {
            EndPropertiesUpdate(true);
        }

        protected bool ArePropertiesUpdating
        {
            get { return _updateLock > 0; }
        }

        /// <summary>
        /// Only the call that brings the counter back to zero raises or discards the collected
        /// names; inner calls just decrement. Passing false clears the names without raising
        /// events.
        /// </summary>
        protected void EndPropertiesUpdate(bool fireEvents)
        {
            _updateLock--;

            if (_updateLock == 0)
            {
                if (fireEvents)
                {
                    // If every handler was removed during the batch, nothing is raised, but the
                    // names are still cleared.
                    if (PropertyChanged != null)
                    {
                        foreach (string storedPropertyName in _storedPropertyNames)
                        {
                            OnPropertyChangedInt(storedPropertyName);
                        }
                    }
                }

                _storedPropertyNames.Clear();
            }
        }
    }
}
