/*
 * Names two organization kinds, LSC as 0 and NOT as 1.
 */
namespace Common
{
	public enum OrganizationType : int
	{
		LSC,
		NOT
	}
}
