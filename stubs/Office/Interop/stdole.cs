// Stand-in for stdole.dll's IPictureDisp, the OLE picture type of a command bar button's Picture and Mask.
namespace stdole
{
	public interface IPictureDisp
	{
	}
}
