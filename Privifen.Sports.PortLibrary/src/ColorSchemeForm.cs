using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Privifen.Sports.PortLibrary
{
    /// <summary>
    /// Use the base form that this uses if you want the ability and want 
    /// your form to be able to have its colors easily changed.
	/// </summary>
	public class ColorSchemeForm : Form
	{
		#region Private Members
		/// <summary>
		/// This controls how the form will look in terms of colors, fonts
		/// </summary>
		private FormColorScheme colorScheme = FormColorScheme.Standard;
		#endregion Private Members

		#region Public Members
		public ColorSchemeForm() : base()
		{ }
		#endregion Public Members

		#region Public Properties
		/// <summary>
		/// This controls how the form will look in terms of colors, fonts
		/// </summary>
		public FormColorScheme ColorScheme
		{
			get { return colorScheme; }
			set {
				// A null scheme is refused here, so the stored scheme is never null when the
				// colours are applied.
				if (value == null) {
					throw new ArgumentException("Value cannot be null");
				}
				colorScheme = value;
				ApplyColorScheme();
			}
		}
		#endregion Public Properties

		#region Private Methods
		/// <summary>
		/// Applies the color scheme.
		/// </summary>
		private void ApplyColorScheme()
		{	
			//create a list of all the controls and sub controls
			#region Get List of all controls
			List<Control> allControls = new List<Control>();
			// The list starts with the form itself, so the form receives the form colours and the
			// loop below visits every nested control as well.
			allControls.Add(this); //add the form
			//add the other controls 
			for(int i=0; i<allControls.Count; i++) { 
				// The loop bound is re-read every pass, so children appended here are visited in
				// turn and their own children added, reaching every depth breadth-first without
				// recursion.
				if (allControls[i].Controls.Count>0) { 
					foreach (Control control in allControls[i].Controls) { 
						allControls.Add(control); 
						} 
					} 
				}
			#endregion Get List of all controls

			// The whole tree is collected before any control is styled, so no styling step runs
			// while the tree is still being walked.
			foreach (Control currControl in allControls)
			{
				if (currControl is Form) 
				{
					currControl.BackColor = colorScheme.formBack;
					currControl.ForeColor = colorScheme.formText;
					currControl.Font = colorScheme.otherFont;
				} 
				else if (currControl is TextBox || currControl is ComboBox) 
                {
					currControl.BackColor = colorScheme.controlBack;
					currControl.ForeColor = colorScheme.controlText;
                    // A text field whose Tag is the string "ExcludeFont" keeps its own font but
                    // still takes the scheme colours.
                    if (currControl.Tag as string != "ExcludeFont")
                    {
                        currControl.Font = colorScheme.otherFont;
                    }
				} 
				else if (currControl is GroupBox) 
				{
					currControl.BackColor = colorScheme.groupBack;
					currControl.ForeColor = colorScheme.groupText;
					currControl.Font = colorScheme.groupFont;
				}
				else if (currControl is Button) 
				{
					// Buttons share the group box colours but use the general font rather than the
					// group font.
					currControl.BackColor = colorScheme.groupBack;
					currControl.ForeColor = colorScheme.groupText;
					currControl.Font = colorScheme.otherFont;
				}
				else if (currControl is Label || currControl is RadioButton) 
				{
					// Labels and radio buttons keep their own back colour.
					currControl.ForeColor = ColorScheme.groupText;
					currControl.Font = colorScheme.otherFont;

				}
			}
		}
		#endregion Private Methods
	}
}
