// Stand-in for the host's SDK (BradeVel.BaseClasses.EditDriver): the HMI editor supplies the real one.
namespace BradeVel.BaseClasses.EditDriver
{
	public interface IDriverControl
	{
		string Group { get; set; }
		uint DoDataExchange(bool bSave);
	}
}
