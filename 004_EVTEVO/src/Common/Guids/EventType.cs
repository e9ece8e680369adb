/*
 * Defines fixed GUIDs for kinds of events as public read-only static fields. Each of the nineteen
 * values differs from the others, so a GUID alone tells the kinds apart. Because the fields are
 * readonly, they are assigned once when the type initializes and cannot be reassigned afterwards.
 */
using System;

namespace EVTEVO.Common.Guids
{
	public class EventType
	{
		/// <summary>
		/// The constructor is public and empty, and every field is static, so an instance carries
		/// no data of its own.
		/// </summary>
		public EventType(){}

		/// <summary>
		/// Each GUID is parsed from its hyphenated string at type initialization. A string that is
		/// not well formed would make the first use of the class throw.
		/// </summary>
		public readonly static Guid User = new Guid("024a5218-f6a1-4864-996b-1159b352c49f");
		public readonly static Guid Exhibit = new Guid("91db36f2-930f-4166-8b60-28944e7dde8e");
		public readonly static Guid CameraLockOnEvent = new Guid("8b28c7cd-419e-45a9-bf4f-2ddf541198e9");
		public readonly static Guid CameraLockOffEvent = new Guid("c92ab60a-d1d5-47da-96d5-3d91065f1013");
		public readonly static Guid InstantReview = new Guid("5a249e23-b2ce-4621-abcc-4418ae5ec0aa");
		public readonly static Guid MasterResumed = new Guid("51cc9282-bf63-4dc1-9406-60e7dbde8aa1");
		public readonly static Guid ModeActivate = new Guid("74e51c73-c308-4ddd-a15c-792c8c8bad93");
		public readonly static Guid MasterStopped = new Guid("0c6d11bb-68f9-47f3-853d-926119fee201");
		public readonly static Guid Note = new Guid("fe6fd168-299c-4efb-aa05-a7a391ea00d3");
		public readonly static Guid PartyEvent = new Guid("4427f257-09f5-4972-a1c9-bdc67c8b1d4e");
		public readonly static Guid PrivateModeOn = new Guid("00b7df38-d63b-4fac-b3a1-c24b971263d2");
		public readonly static Guid ModeDeactivate = new Guid("ded9cbd7-04af-44f4-af95-d0991a6a313f");
		public readonly static Guid PrivateModeOff = new Guid("ef6940f4-6f3e-4a65-9ae5-d38ecca09004");
		public readonly static Guid MasterStarted = new Guid("f850fa65-4ef4-421a-9241-e6e5937a4d8d");
		public readonly static Guid MasterPaused = new Guid("9c2dc4c2-8f71-49f0-80e4-f17502f5cf92");
		public readonly static Guid AuxiliaryModeActivate = new Guid("32a90923-867d-4bbe-bc00-479a998b398b");
		public readonly static Guid AuxiliaryModeDeactivate = new Guid("9be5950a-67e4-4437-9016-2fa16e77e3b4");
		/// <summary>
		/// Unknown is a distinct value of its own, not Guid.Empty, so it never equals a default
		/// Guid.
		/// </summary>
		public readonly static Guid Unknown = new Guid("6cc5b721-9822-40d8-b06a-049fa8c51913");	
        public readonly static Guid EnterScheduleIntoLog = new Guid("a6215d59-1958-422d-9801-ae8d3d1f0f6e");
	}
}
