/*
 * Plain data holder for a session ID and its master's ID, name and title.
 */
using System;

namespace EVTEVO.Networking.Services
{
	public class Session
	{
		public Guid SessionID { get; set; }
		public Guid MasterID { get; set; }
		public string MasterName { get; set; }
		public string MasterTitle { get; set; }
	}
}
