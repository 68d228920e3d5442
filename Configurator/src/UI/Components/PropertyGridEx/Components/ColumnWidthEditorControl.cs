/*
 * Edits a ColumnWidth as either an absolute or a percent width, each in its own NumericUpDown.
 * Changes go only to workValue, a clone of the incoming value. absoluteValue and percentValue are
 * kept converted into each other through ParentWidth. OK copies workValue into m_Value and closes
 * the drop-down through the IWindowsFormsEditorService held in Tag. Cancel closes it and leaves
 * m_Value unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Configurator.Configuration.Design;
using Configurator.Configuration;

namespace Configurator.UI.Components.PropertyGridEx.Components
{
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public partial class ColumnWidthEditorControl : UserControl
	{
		public ColumnWidth m_Value;
		public ColumnWidth Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}

		private double percentValue;
		private double absoluteValue;

		private readonly ColumnWidth workValue;
		private readonly int _parentWidth;

		private int ParentWidth
		{
			get
			{
				return _parentWidth;
			}
		}

		#region Constructor and Helpers
		public ColumnWidthEditorControl(ColumnWidth value, int parentWidth)
		{
			InitializeComponent();
			SetLanguage();
			this.Value = value;
			this._parentWidth = parentWidth;
			workValue = (ColumnWidth)value.Clone();
			// Limits are set before a radio button is checked, because checking fires
			// CheckedChanged, which writes into the spinners.
			initNumericsUpDownValues();
			if (this.Value.Type == WidthType.Absolute)
			{
				absoluteValue = this.Value.Value;
				percentValue = GetPercentValue(absoluteValue);
				rbAbsolute.Checked = true;
			}
			else
			{
				percentValue = this.Value.Value;
				absoluteValue = GetAbsValue(percentValue);
				rbPercent.Checked = true;
			}
		}

		private void SetLanguage()
		{
			btnCancel.Text = Program.Language["btnCancel"];
			btnOK.Text = Program.Language["btnOk"];
			rbAbsolute.Text = Program.Language["CWE_Absolute"];
			rbPercent.Text = Program.Language["CWE_Percent"];
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.m_Value = workValue;
			((IWindowsFormsEditorService)Tag).CloseDropDown();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			((IWindowsFormsEditorService)Tag).CloseDropDown();
		}

		private void initNumericsUpDownValues()
		{
			nUDAbs.Minimum = (decimal)ColumnWidth.MinAbsValue;
			nUDAbs.Maximum = (decimal)ColumnWidth.MaxAbsValue;

			nUDPerc.Minimum = (decimal)ColumnWidth.MinPercValue;
			nUDPerc.Maximum = (decimal)ColumnWidth.MaxPercValue;
		}

		/// <summary>
		/// Example: ParentWidth 400 and absolute 100 give 25.0.
		/// </summary>
		private double GetPercentValue(double absValue)
		{
			return (100.0 * absValue) / ParentWidth;
		}

		private double GetAbsValue(double percValue)
		{
			return (ParentWidth * percentValue) / 100.0;
		}

		private void initControlEnabled(bool isAbs)
		{
			nUDAbs.Enabled = isAbs;
			nUDPerc.Enabled = !isAbs;
		}

		/// <summary>
		/// Clamps into the spinner's range and then truncates, so 12.7 gives 12;
		/// NumericUpDown.Value throws for values outside Minimum to Maximum.
		/// </summary>
		private int GetCorrectAbs(double abs)
		{
			if (abs < ColumnWidth.MinAbsValue)
			{
				abs = ColumnWidth.MinAbsValue;
			}
			if (abs > ColumnWidth.MaxAbsValue)
			{
				abs = ColumnWidth.MaxAbsValue;
			}
			return (int)abs;
		}
		
		private int GetCorrectPerc(double perc)
		{
			if (perc < ColumnWidth.MinPercValue)
			{
				perc = ColumnWidth.MinPercValue;
			}
			if (perc > ColumnWidth.MaxPercValue)
			{
				perc = ColumnWidth.MaxPercValue;
			}
			return (int)perc;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Serves both radio buttons and dispatches on Name. Checking one button unchecks the
		/// other, so this runs twice, and the Checked test skips the button being cleared.
		/// workValue takes the mode and the truncated value before the spinner is filled.
		/// </summary>
		private void rbAbsolute_CheckedChanged(object sender, EventArgs e)
		{
			if (((RadioButton)sender).Name == "rbAbsolute" && ((RadioButton)sender).Checked)
			{
				initControlEnabled(true);
				workValue.Type = WidthType.Absolute;
				workValue.Value = (int)absoluteValue;
				nUDAbs.Value = GetCorrectAbs(absoluteValue);
			}
			else if (((RadioButton)sender).Name == "rbPercent" && ((RadioButton)sender).Checked)
			{
				initControlEnabled(false);
				workValue.Type = WidthType.Procent;
				workValue.Value = (int)percentValue;
				nUDPerc.Value = GetCorrectPerc(percentValue);
			}
		}

		/// <summary>
		/// Keeps the percent value current for a later mode switch. workValue gets only the number;
		/// its Type is set by the radio handler.
		/// </summary>
		private void nUDAbs_ValueChanged(object sender, EventArgs e)
		{
			absoluteValue = (int)nUDAbs.Value;
			percentValue = GetPercentValue(absoluteValue);

			workValue.Value = (int)absoluteValue;
		}

		private void nUDProc_ValueChanged(object sender, EventArgs e)
		{
			percentValue = (int)nUDPerc.Value;
			absoluteValue = GetAbsValue(percentValue);

			workValue.Value = (int)percentValue;
		}

		/// <summary>
		/// Commits the edit as if OK were clicked.
		/// </summary>
		public void DOOK()
		{
			btnOK_Click(null, null);
		}
		#endregion
	}
}
