/*
 * Extension helpers bind a Windows Forms control property (Text, Checked, Value or BackColor) to a
 * model property named by a lambda such as m => m.Prop, and each binding goes through a
 * ThreadSafeBinding. Factory helpers build controls that fill their cell, with names made from a
 * type prefix plus the given name. The binding helpers accept only sources that implement
 * INotifyPropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace AlmeVo.Utils
{
    static public class CommonUtils
    {
        /// <summary>
        /// The name comes from ExpressionUtils.GetPropertyName, which throws
        /// NotImplementedException for lambdas that are not a member access, with or without a
        /// conversion. The ThreadSafeBinding is not stored here; it stays reachable through the
        /// control's DataBindings and its subscription to the source's PropertyChanged.
        /// </summary>
        public static void BindText<TBindingModel>(this Control control, TBindingModel source, Expression<Func<TBindingModel, object>> sourcePropertyExpression) where TBindingModel : INotifyPropertyChanged
        {
            var sourcePropertyName = ExpressionUtils.GetPropertyName(sourcePropertyExpression);
            new ThreadSafeBinding(control, "Text", source, sourcePropertyName);
        }

        /// <summary>
        /// Same pattern as BindText, but aimed at the CheckBox Checked property.
        /// </summary>
        public static void BindChecked<TBindingModel>(this CheckBox checkBox, TBindingModel source, Expression<Func<TBindingModel, object>> sourcePropertyExpression) where TBindingModel : INotifyPropertyChanged
        {
            var sourcePropertyName = ExpressionUtils.GetPropertyName(sourcePropertyExpression);
            new ThreadSafeBinding(checkBox, "Checked", source, sourcePropertyName);
        }

        /// <summary>
        /// Same pattern, aimed at the NumericUpDown Value property.
        /// </summary>
        public static void BindValue<TBindingModel>(this NumericUpDown numericUpDown, TBindingModel source, Expression<Func<TBindingModel, object>> sourcePropertyExpression) where TBindingModel : INotifyPropertyChanged
        {
            var sourcePropertyName = ExpressionUtils.GetPropertyName(sourcePropertyExpression);
            new ThreadSafeBinding(numericUpDown, "Value", source, sourcePropertyName);
        }

        public static void BindBackColor<TBindingModel>(this Control control, TBindingModel source, Expression<Func<TBindingModel, object>> sourcePropertyExpression) where TBindingModel : INotifyPropertyChanged
        {
            var sourcePropertyName = ExpressionUtils.GetPropertyName(sourcePropertyExpression);
            new ThreadSafeBinding(control, "BackColor", source, sourcePropertyName);
        }

        /// <summary>
        /// For the name "Temp" the label is called "lbTemp". Name is set before
        /// Localization.LocalizeText is given the label and parentName, and that call sets the
        /// label's text.
        /// </summary>
        public static Label CreateLabel(string parentName, string name)
        {
            var lb = new Label();
            lb.Name = string.Format("lb{0}", name);
            lb.Dock = DockStyle.Fill;
            lb.TextAlign = ContentAlignment.MiddleLeft;
            Localization.LocalizeText(parentName, lb);
            return lb;
        }

        public static TextBox CreateTextBox(string name)
        {
            TextBox tb = new TextBox();
            SetTextBox(tb, name);
            return tb;
        }

        /// <summary>
        /// Turns an existing box into a bold, right-aligned, read-only display field that Tab
        /// skips. CreateTextBox uses it too, so created and pre-existing boxes look the same.
        /// </summary>
        public static void SetTextBox(TextBox textBox, string name)
        {
            textBox.Name = string.Format("tb{0}", name);
            textBox.Dock = DockStyle.Fill;
            textBox.TextAlign = HorizontalAlignment.Right;
            // A new Font is built from the box's current font, so the family and size stay and
            // only the style becomes bold.
            textBox.Font = new Font(textBox.Font, FontStyle.Bold);
            textBox.ReadOnly = true;
            textBox.TabStop = false;
        }

        public static PictureBox CreatePictureBox(string name)
        {
            PictureBox pb = new PictureBox();
            pb.Name = string.Format("pb{0}", name);
            pb.Dock = DockStyle.Fill;
            pb.SizeMode = PictureBoxSizeMode.Zoom;
            return pb;
        }

        /// <summary>
        /// The defaults 0 to 255 in steps of 1 cover exactly the Byte range used by the model's
        /// min/max properties.
        /// </summary>
        public static NumericUpDown CreateNumericEdit(string name, decimal minValue = 0, decimal maxValue = 255, decimal incrementValue = 1)
        {
            NumericUpDown nud = new NumericUpDown();
            nud.Name = string.Format("nud{0}", name);
            nud.Dock = DockStyle.Fill;
            nud.TextAlign = HorizontalAlignment.Right;
            nud.Minimum = minValue;
            nud.Maximum = maxValue;
            nud.Increment = incrementValue;
            return nud;
        }
    }
}
