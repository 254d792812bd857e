using System;
using System.Drawing;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// Makes the controls of the name dialogs (varForm): each fits one row, 29 pixels high, of a
    /// FlowLayoutPanel, and carries the name the dialog finds it by.
    /// </summary>
    public static class BMDSControls
    {
        private static readonly Padding mRowMargin = new Padding(3, 3, 3, 3);

        public static Label getLabel(string sText)
        {
            Label label = new Label();
            label.Text = sText;
            label.AutoSize = false;
            label.Size = new Size(98, 23);
            label.Margin = mRowMargin;
            label.TextAlign = ContentAlignment.MiddleRight;
            return label;
        }

        public static TextBox getTextBox(string sText, string sName)
        {
            TextBox textBox = new TextBox();
            textBox.Name = sName;
            textBox.Text = sText;
            textBox.Size = new Size(125, 23);
            textBox.Margin = mRowMargin;
            return textBox;
        }

        /// <summary>
        /// The items are the ':'-separated selection; the default item starts selected.
        /// </summary>
        public static ComboBox getComboBox(string sDefault, string sSelection, string sName)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.Name = sName;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Size = new Size(125, 23);
            comboBox.Margin = mRowMargin;
            comboBox.Items.AddRange(sSelection.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries));
            if (!comboBox.Items.Contains(sDefault))
            {
                comboBox.Items.Insert(0, sDefault);
            }
            comboBox.SelectedItem = sDefault;
            return comboBox;
        }

        public static CheckBox getCheckBox(bool bChecked, string sName)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Name = sName;
            checkBox.Checked = bChecked;
            checkBox.Size = new Size(125, 23);
            checkBox.Margin = mRowMargin;
            return checkBox;
        }

        public static NumericUpDown getNumuricUpDown(int nValue, int nMin, int nMax, string sName)
        {
            NumericUpDown numericUpDown = new NumericUpDown();
            numericUpDown.Name = sName;
            numericUpDown.Minimum = nMin;
            numericUpDown.Maximum = nMax;
            numericUpDown.Value = nValue;
            numericUpDown.Size = new Size(125, 23);
            numericUpDown.Margin = mRowMargin;
            return numericUpDown;
        }
    }
}
