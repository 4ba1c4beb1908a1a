/*
 * Dialog for entering database connection settings. The constructor fills the type list and copies
 * any given settings into the editors. Each read of DatabaseInformation builds a new object from
 * whatever the editors hold at that moment.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using NORREFEN.SelraTor.Data;

internal partial class DatabaseConnectionForm : Form
{
    public DatabaseInformation DatabaseInformation
    {
        get
        {
            // The type is the combo box position cast to DatabaseTypes, so it matches only while
            // the list keeps the enum's order.
            return new DatabaseInformation()
            {
                DatabaseType = ((DatabaseTypes)databaseTypeComboBox.SelectedIndex),
                DataSource = serverTextEditor.Text,
                Database = databaseTextEditor.Text,
                Username = usernameTextEditor.Text,
                Password = passwordTextEditor.Text
            };
        }
    }

    public DatabaseConnectionForm(DatabaseInformation databaseInformation)
    {
        InitializeComponent();

        databaseTypeComboBox.DataSource = new Enum[] { DatabaseTypes.MSSQL };

        if (databaseInformation != null)
        {
            // Picks the list entry whose shown text equals the enum name.
            databaseTypeComboBox.Text = databaseInformation.DatabaseType.ToString();
            serverTextEditor.Text = databaseInformation.DataSource;
            databaseTextEditor.Text = databaseInformation.Database;
            usernameTextEditor.Text = databaseInformation.Username;
            passwordTextEditor.Text = databaseInformation.Password;
        }
        else
        {
            // With no prior settings, the first listed type is preselected.
            databaseTypeComboBox.SelectedIndex = 0;
        }
    }

    private void okButton_Click(object sender, EventArgs e)
    {
        // Setting DialogResult closes a form shown modally.
        DialogResult = DialogResult.OK;
    }
}
