/*
 * Names the audio, surface and automation device managers, with values 0, 1 and 2.
 */
namespace VirtualSix
{
	public enum DeviceManagersIDs
	{
		AudioDM_ID, 
		SurfaceDM_ID,
		AutomationDM_ID
	}
}
