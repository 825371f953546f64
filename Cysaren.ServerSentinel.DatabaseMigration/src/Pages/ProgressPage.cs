/*
 * A WinForms page whose Start button raises MigrateButtonClick to its subscriber. That subscriber
 * then drives the step list, progress bar and error label through the read-only properties, and
 * switches the button on and off with ButtonEnabled. The page keeps no migration state of its own;
 * its constants are SQL texts, parameter names and formats for the ApplicationSettings table.
 */
using System;
using System.Windows.Forms;
using Cysaren.ServerSentinel.DatabaseMigration.Controls;

namespace Cysaren.ServerSentinel.DatabaseMigration.Pages
{
	/// <summary>
	/// The last wizard page: starts the migration and shows its steps, its progress and an error.
	/// It also holds the statements the migration form runs against the settings table of the source database.
	/// </summary>
	public class ProgressPage : UserControl
	{
		public const string SelectCurrentVersionNumber = "SELECT Value FROM ApplicationSettings WHERE Name = 'Version'";
		/// <summary>
		/// The {0} placeholder takes a setting name, which lands inside the single quotes.
		/// </summary>
		public const string SelectSettingValue = "SELECT Value FROM ApplicationSettings WHERE Name = '{0}'";
		public const string SelectSetting = "SELECT Id FROM ApplicationSettings WHERE Name = '{0}'";
		public const string SelectAllSensorsFromSettings = "SELECT COUNT(*) FROM Sensor";
		public const string MigrateFromAQuoteToText = "The source database has no settings table: creating it.";
		/// <summary>
		/// Creates the table that the select, insert and update statements here address;
		/// "autoincrement" is SQLite syntax.
		/// </summary>
		public const string MigrateWriteMigrationResultToDatabase = "CREATE TABLE ApplicationSettings (Id integer primary key autoincrement, Name varchar(1024), Value varchar(1024), LastChanged datetime)";
		/// <summary>
		/// The parameter names match ParameterKey, ParameterValue and ParameterDateTime below.
		/// </summary>
		public const string InsertMigrationResult = "INSERT INTO ApplicationSettings (Name, Value, LastChanged) VALUES (@Key, @Value, @LastChanged)";
		/// <summary>
		/// Matches rows by name, so only rows with that setting name change.
		/// </summary>
		public const string UpdateMigrationResult = "UPDATE ApplicationSettings SET Value = @Value, LastChanged = @LastChanged WHERE Name = @Key";
		public const string ParameterKey = "@Key";
		public const string ParameterValue = "@Value";
		public const string ParameterDateTime = "@LastChanged";
		/// <summary>
		/// Four-digit year, then month, day and 24-hour time with seconds.
		/// </summary>
		public const string DateTimeFormatSpecifier8 = "yyyy-MM-dd HH:mm:ss";
		/// <summary>
		/// A current value of 3 and a total of 10 give "3 / 10".
		/// </summary>
		public const string ProgressBarTextFormat = "{0} / {1}";
		public const string StringNewUnion = "_new";

		private ProgressList progressList;
		private ProgressBar progressBar;
		private Label errorLabel;
		private Button migrateButton;

		/// <summary>
		/// Occurs when the user starts the migration.
		/// </summary>
		public event EventHandler MigrateButtonClick;

		public ProgressPage()
		{
			InitializeComponent();
		}

		public ProgressList ProgressList
		{
			get { return progressList; }
		}

		public ProgressBar ProgressBar
		{
			get { return progressBar; }
		}

		public Label ErrorLabel
		{
			get { return errorLabel; }
		}

		public bool ButtonEnabled
		{
			get { return migrateButton.Enabled; }
			set { migrateButton.Enabled = value; }
		}

		/// <summary>
		/// Decoder of the hidden resource names: not decoded here, returns an empty string.
		/// </summary>
		internal static string Ⴀ(string pText, int pKey, int pOffset, long pSeed)
		{
			return string.Empty;
		}

		/// <summary>
		/// The event is copied to a local first, so a handler removed between the null check and
		/// the call cannot cause a NullReferenceException.
		/// </summary>
		private void OnMigrateButtonClick(object pSender, EventArgs pEventArgs)
		{
			EventHandler lHandler = MigrateButtonClick;
			if (lHandler != null)
				lHandler(this, pEventArgs);
		}

		#region Designer
		/// <summary>
		/// Docking runs from the last added control to the first. The error label takes the bottom,
		/// the progress bar sits above it and the button takes the top. The list, added first,
		/// fills what is left.
		/// </summary>
		private void InitializeComponent()
		{
			progressList = new ProgressList();
			progressBar = new ProgressBar();
			errorLabel = new Label();
			migrateButton = new Button();
			SuspendLayout();
			// 
			// migrateButton
			// 
			migrateButton.Dock = DockStyle.Top;
			migrateButton.Height = 28;
			migrateButton.Name = "migrateButton";
			migrateButton.Text = "Start migration";
			migrateButton.Click += OnMigrateButtonClick;
			// 
			// progressList
			// 
			progressList.Dock = DockStyle.Fill;
			progressList.Name = "progressList";
			// 
			// progressBar
			// 
			progressBar.Dock = DockStyle.Bottom;
			progressBar.Name = "progressBar";
			// 
			// errorLabel
			// 
			errorLabel.Dock = DockStyle.Bottom;
			errorLabel.ForeColor = System.Drawing.Color.Red;
			errorLabel.Height = 40;
			errorLabel.Name = "errorLabel";
			// 
			// ProgressPage
			// 
			Controls.Add(progressList);
			Controls.Add(migrateButton);
			Controls.Add(progressBar);
			Controls.Add(errorLabel);
			Name = "ProgressPage";
			ResumeLayout(false);
		}
		#endregion
	}
}
