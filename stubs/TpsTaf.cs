// The interfaces that a custom view implements (DRAVEVIO.Robotics.Tps.Taf), which are not here.
namespace DRAVEVIO.Robotics.Tps.Taf
{
	public interface ITpsViewSetup
	{
		bool Install(object sender, object data);
		void Uninstall();
	}

	public interface ITpsViewActivation
	{
		void Activate();
		void Deactivate();
	}

	public interface ITpsViewContext
	{
		void NewContext(object context);
	}
}
