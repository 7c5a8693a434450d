// Stand-in for the host's SDK (BradeVel.BaseClasses.EditDriver): the HMI editor supplies the real one.
using System;
using System.Collections.Generic;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverProperty
	{
		private readonly Dictionary<uint, IDriverAPIs> m_apis = new Dictionary<uint, IDriverAPIs>();

		public DriverProperty()
		{
		}

		public virtual IDriverControl NewGUI(uint DriverID, string Group) { return null; }
		public virtual uint InQuiry(uint DriverID, string Key) { return 0; }
		public virtual object GetPropertySummary(uint DriverID, string strKey) { return null; }
		public virtual object GetPropertyName(uint DriverID) { return null; }
		public virtual object GetPropertyMakerName(uint DriverID) { return null; }
		public virtual ushort DeviceStringSize() { return 0; }
		public virtual uint NodeDeleted(uint DriverID, ushort Model) { return 0; }
		public virtual uint NodeAdded(uint DriverID, ushort Model) { return 0; }

		// The host makes one DriverAPIs of the driver's own assembly for each driver id.
		public IDriverAPIs DriverAPIs(uint DriverID)
		{
			IDriverAPIs api;
			if (!m_apis.TryGetValue(DriverID, out api))
			{
				Type type = GetType().Assembly.GetType(GetType().Namespace + ".DriverAPIs") ?? typeof(DriverAPIs);
				api = (IDriverAPIs)Activator.CreateInstance(type);
				m_apis[DriverID] = api;
			}
			return api;
		}
	}
}
