using System;

namespace BradeVel.Drivers.ROC_ETIP
{
    /// <summary>
    /// The LAN port page: the driver keeps no port-level setting, so it exchanges nothing.
    /// </summary>
    public class PortLANControl : BradeVel.BaseClasses.EditDriver.DriverControl
    {
        /// <summary>
        /// Sets only the name and design size; no controls are added.
        /// </summary>
        public PortLANControl()
        {
            this.Name = "PortLANControl";
            this.Size = new System.Drawing.Size(400, 120);
        }
    }
}
