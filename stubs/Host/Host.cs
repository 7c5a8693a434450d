// Stand-in for the HMI screen editor (the host) that loads the ROC_ETIP driver plug-in: it keeps
// a project file of the node's properties and ext-file slots, opens the driver's pages and prints
// its summaries, as the host does, and nothing more.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace Host
{
	public static class Program
	{
		// The properties the host keeps for the driver.
		static readonly string[] Keys = {
			"[node],model", "[node],IOIFile", "[node],IPAddress", "[node],CompactLogixDirect", "[node],EnableSlot",
			"[node],SlotNumber", "[node],CompSet", "dev,model", "dev,address", "@bool@editextfile", "supportexpansion",
			"@string@appname" };

		const string Usage = "usage: Host.exe <group> <project-file> | Host.exe summary <key> <project-file>"
			+ " | Host.exe copy <from-project> <to-project> <address>...";

		[STAThread]
		public static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			var property = new BradeVel.Drivers.ROC_ETIP.DriverProperty();
			IDriverAPIs api = property.DriverAPIs(0);
			if (args.Length == 3 && args[0] == "summary")
			{
				Load(api, args[2]);
				Console.WriteLine(property.GetPropertySummary(0, args[1]));
				return 0;
			}
			if (args.Length >= 4 && args[0] == "copy")
				return Copy(args[1], args[2], args.Skip(3).ToArray());
			if (args.Length != 2)
			{
				Console.Error.WriteLine(Usage);
				return 2;
			}
			Load(api, args[1]);
			// the device pages edit an address of this node: the host hands them its model
			if (args[0].EndsWith("device"))
				api["dev,model"] = api["[node],model"];
			return Show(property, api, args[0], args[1]) ? 0 : 1;
		}

		// Opens the page of the group; OK stores its settings and saves the project file.
		public static bool Show(BradeVel.BaseClasses.EditDriver.DriverProperty property, IDriverAPIs api, string group, string file)
		{
			DriverControl control = property.NewGUI(0, group) as DriverControl;
			if (control == null)
			{
				Console.Error.WriteLine("no page for the group " + group);
				return false;
			}
			control.UpdateData(false);
			using (Form form = new Form())
			{
				form.Text = property.GetPropertyName(0) + " - " + property.GetPropertyMakerName(0);
				form.StartPosition = FormStartPosition.CenterScreen;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.ClientSize = new System.Drawing.Size(Math.Max(control.Width, 240), control.Height + 40);
				control.Location = new System.Drawing.Point(0, 0);
				Button ok = new Button();
				ok.Text = "OK";
				ok.SetBounds(form.ClientSize.Width - 170, control.Height + 8, 75, 24);
				ok.Click += delegate
				{
					if (control.UpdateData(true) == 0)
						form.DialogResult = DialogResult.OK;
				};
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(form.ClientSize.Width - 87, control.Height + 8, 75, 24);
				form.Controls.AddRange(new Control[] { control, ok, cancel });
				form.CancelButton = cancel;
				if (form.ShowDialog() != DialogResult.OK)
					return false;
			}
			Save(api, file);
			return true;
		}

		// Copies screen parts that use these addresses from one project to another: the tag definitions
		// are obtained from the first node's driver and merged into the second's.
		static int Copy(string from, string to, string[] addresses)
		{
			var source = (DriverAPIs)new BradeVel.Drivers.ROC_ETIP.DriverProperty().DriverAPIs(0);
			var target = (DriverAPIs)new BradeVel.Drivers.ROC_ETIP.DriverProperty().DriverAPIs(0);
			Load(source, from);
			Load(target, to);
			ushort sourceModel = ushort.Parse((string)source["[node],model"]);
			ushort targetModel = ushort.Parse((string)target["[node],model"]);
			byte[] data = null;
			if (source.NeedExtraSoftPLCInfo(sourceModel))
				source.ObtainExtraSoftPLCInfo(sourceModel, addresses, out data);
			uint result = data == null || !target.NeedExtraSoftPLCInfo(targetModel)
				? 0 : target.MergeExtraSoftPLCInfo(targetModel, addresses, data);
			Console.WriteLine(result);
			Console.WriteLine(string.Join(Environment.NewLine, addresses));
			if (result == 1)
				Save(target, to);
			return result == 100 ? 1 : 0;
		}

		// The project file: one "key<TAB>value" line a property, "#slot<i><TAB>base64" an ext-file slot.
		public static void Load(IDriverAPIs api, string file)
		{
			api["@string@appname"] = "Host";
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
			{
				int tab = line.IndexOf('\t');
				if (tab < 0)
					continue;
				string key = line.Substring(0, tab), value = line.Substring(tab + 1);
				if (key.StartsWith("#slot"))
				{
					byte[] data = Convert.FromBase64String(value);
					ulong size = (ulong)data.Length;
					api.SetExtFileData(ushort.Parse(key.Substring(5)), ref size, data);
				}
				else
					api[key] = value;
			}
			// a new node starts with the defaults of its properties
			foreach (string key in Keys)
			{
				string value = null;
				if (api[key] == null && key.StartsWith("[node]"))
					api.GetDefaultProperty(key, ref value);
				if (value != null)
					api[key] = value;
			}
		}

		public static void Save(IDriverAPIs api, string file)
		{
			using (StreamWriter writer = new StreamWriter(file))
			{
				foreach (string key in Keys)
					if (api[key] != null)
						writer.WriteLine(key + "\t" + api[key]);
				for (ushort i = 0; i < 36; i++)
				{
					string key = "extfile@model" + i;
					if (api[key] != null)
						writer.WriteLine(key + "\t" + api[key]);
					ulong size = 0;
					byte[] data = null;
					api.GetExtFileData(i, ref size, ref data);
					if (Array.Exists(data, b => b != 0))
						writer.WriteLine("#slot" + i + "\t" + Convert.ToBase64String(data));
				}
			}
		}
	}
}
