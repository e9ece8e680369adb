/*
 * Turns raw database-protocol messages into typed events. HandleMessage reads each Message's
 * MessageType, wraps the payload from GetMessage() in the matching message class, and then uses
 * the message's Class (Request, Response or Event) to choose which private delegate field to pass
 * to FireEvent, along with the caller's sender. Each event keeps its handlers in one of those
 * fields. The fields are changed only by the compare-and-swap loops in the add and remove
 * accessors, so subscribing and dispatching never take a lock. A known type whose Class has no
 * branch is built and then dropped, and an unknown type is ignored.
 */
namespace EVTEVO.Protocol.Database
{
	using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
	/// <summary>
	/// The delegate fields below are the only state this class declares. HandleMessage only reads
	/// them, and the event accessors only replace them with newly built lists, so dispatch and
	/// subscription never block one another.
	/// </summary>
	public class MessageSwitch : EVTEVO.IO.MessageSwitchBase, IDatabaseClientEvents, IDatabaseServerEvents
{
	#region RequestDatabaseStatusRequestReceived event

	/// <summary>
	/// Invocation list for RequestDatabaseStatusRequestReceived; it is null while nothing is
	/// attached. Delegates are immutable, so this field is always swapped for a whole new list and
	/// never edited in place. HandleMessage reads it only in the Request branch of the
	/// RequestDatabaseStatus case.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>> _RequestDatabaseStatusRequestReceived;
	/// <summary>
	/// Fires when RequestDatabaseStatus request received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>> RequestDatabaseStatusRequestReceived
	{
		// Lock-free subscribe: build a new list from the snapshot, then publish it only if no
		// other thread changed the field meanwhile. Example: the field holds A, and two threads
		// add B and C at once. One swap stores A+B. The other swap fails because the field is no
		// longer A, so that thread retries from A+B and stores A+B+C. A plain assignment would
		// have lost B.
		add
		{
			EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>> orig;
			EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>> comp;
			// Snapshot read once before the loop, without a lock. Later passes reuse the value
			// that CompareExchange returns rather than rereading the field.
			EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>> current = this._RequestDatabaseStatusRequestReceived;
			do
			{
				orig = current;
				// With no handlers yet, orig is null and Combine returns value itself. If value is
				// null, Combine returns orig, so the swap writes back the same list and the loop
				// ends after one pass.
				comp = (EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>>)Delegate.Combine(orig, value);
				// The field is written only if it still holds orig. Either way, the call returns
				// what the field held before, which becomes orig for the next pass if this one
				// lost.
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>>>(ref this._RequestDatabaseStatusRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Unsubscribe uses the same swap loop. Removing the only handler leaves null, which
		// returns the event to its empty state. Removing a handler that is not in the list gives
		// back orig unchanged, so the call has no effect and does not throw.
		remove
		{
			EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>> orig;
			EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>> comp;
			EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>> current = this._RequestDatabaseStatusRequestReceived;
			do
			{
				orig = current;
				// Delegate.Remove takes out the last occurrence of value's invocation list, so a
				// handler added twice stays attached once after one removal.
				comp = (EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<RequestDatabaseStatusMessage>>>(ref this._RequestDatabaseStatusRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region DatabaseStatusEventReceived event

	/// <summary>
	/// Handlers for DatabaseStatus messages whose Class is Event. The same message type with Class
	/// Response goes to the separate response field below, so subscribing here does not deliver
	/// responses.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> _DatabaseStatusEventReceived;
	/// <summary>
	/// Fires when DatabaseStatus event received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> DatabaseStatusEventReceived
	{
		// Same retry loop as the other add accessors: a thread that loses the swap recomputes from
		// the list the winner stored, so both handlers end up attached.
		add
		{
			EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> orig;
			EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> comp;
			EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> current = this._DatabaseStatusEventReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>>>(ref this._DatabaseStatusEventReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// A handler subscribed twice runs twice per event. One removal through this accessor drops
		// only one copy, and the other copy keeps firing until it is removed too.
		remove
		{
			EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> orig;
			EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> comp;
			EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> current = this._DatabaseStatusEventReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>>>(ref this._DatabaseStatusEventReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region DatabaseStatusResponseReceived event

	/// <summary>
	/// Receives DatabaseStatus messages of Class Response. HandleMessage builds one
	/// DatabaseStatusMessage and routes it here or to the Event field, depending on Class.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> _DatabaseStatusResponseReceived;
	/// <summary>
	/// Fires when DatabaseStatus response received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> DatabaseStatusResponseReceived
	{
		add
		{
			EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> orig;
			EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> comp;
			// A stale read here costs nothing but a retry: the first swap fails, and the loop
			// continues with the fresh value that CompareExchange returned.
			EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> current = this._DatabaseStatusResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>>>(ref this._DatabaseStatusResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// The loop test casts to object so that it compares references. The delegate == operator
		// compares invocation lists by content. An equal but different instance would then end the
		// loop even though this thread's swap had failed, silently discarding the removal.
		remove
		{
			EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> orig;
			EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> comp;
			EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>> current = this._DatabaseStatusResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<DatabaseStatusMessage>>>(ref this._DatabaseStatusResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region MasterUpdatedEventReceived event

	/// <summary>
	/// Handlers for MasterUpdated messages. Only the Event class reaches them; a MasterUpdated
	/// message with any other Class is constructed and then discarded.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>> _MasterUpdatedEventReceived;
	/// <summary>
	/// Fires when MasterUpdated event received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>> MasterUpdatedEventReceived
	{
		// The do-while runs its body at least once, so the first attempt and every retry share one
		// path. The loop ends only when this thread's own swap has taken effect.
		add
		{
			EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>> orig;
			EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>> comp;
			EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>> current = this._MasterUpdatedEventReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>>>(ref this._MasterUpdatedEventReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Removal can race with an add on another thread. Whichever swap lands second sees a
		// changed field and rebuilds from the newer list, so neither change is lost.
		remove
		{
			EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>> orig;
			EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>> comp;
			EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>> current = this._MasterUpdatedEventReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<MasterUpdatedMessage>>>(ref this._MasterUpdatedEventReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region SessionUpdatedEventReceived event

	/// <summary>
	/// Handlers for SessionUpdated messages of Class Event. This is the only branch of the
	/// SessionUpdated case.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>> _SessionUpdatedEventReceived;
	/// <summary>
	/// Fires when SessionUpdated event received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>> SessionUpdatedEventReceived
	{
		// Combine appends value after the existing handlers, so handlers run in the order they
		// subscribed, assuming FireEvent invokes the list in order.
		add
		{
			EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>> orig;
			EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>> comp;
			EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>> current = this._SessionUpdatedEventReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>>>(ref this._SessionUpdatedEventReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Unsubscribing while a SessionUpdated message is being dispatched does not affect that
		// dispatch. HandleMessage has already passed the old list to FireEvent.
		remove
		{
			EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>> orig;
			EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>> comp;
			EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>> current = this._SessionUpdatedEventReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SessionUpdatedMessage>>>(ref this._SessionUpdatedEventReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region ScheduleUpdatedEventReceived event

	/// <summary>
	/// Handlers for ScheduleUpdated messages of Class Event. Other classes of this type produce no
	/// event.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>> _ScheduleUpdatedEventReceived;
	/// <summary>
	/// Fires when ScheduleUpdated event received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>> ScheduleUpdatedEventReceived
	{
		add
		{
			EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>> orig;
			EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>> comp;
			EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>> current = this._ScheduleUpdatedEventReceived;
			// Each pass allocates a new combined delegate. Under heavy contention several may be
			// built and thrown away before one swap wins.
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>>>(ref this._ScheduleUpdatedEventReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// value may be null; Delegate.Remove then returns orig, and the loop finishes after a
		// single successful swap.
		remove
		{
			EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>> orig;
			EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>> comp;
			EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>> current = this._ScheduleUpdatedEventReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<ScheduleUpdatedMessage>>>(ref this._ScheduleUpdatedEventReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region RequestSessionRequestReceived event

	/// <summary>
	/// Handlers for RequestSession messages of Class Request; the case has no Response or Event
	/// branch.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<RequestSessionMessage>> _RequestSessionRequestReceived;
	/// <summary>
	/// Fires when RequestSession request received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<RequestSessionMessage>> RequestSessionRequestReceived
	{
		// The cast back to the event's delegate type is needed because Delegate.Combine returns
		// the base Delegate type. Both operands always have this field's type, so the cast
		// matches.
		add
		{
			EventHandler<ProtocolMessageArgs<RequestSessionMessage>> orig;
			EventHandler<ProtocolMessageArgs<RequestSessionMessage>> comp;
			EventHandler<ProtocolMessageArgs<RequestSessionMessage>> current = this._RequestSessionRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<RequestSessionMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<RequestSessionMessage>>>(ref this._RequestSessionRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// The result of Delegate.Remove is cast back the same way. A null result passes through
		// the cast unchanged.
		remove
		{
			EventHandler<ProtocolMessageArgs<RequestSessionMessage>> orig;
			EventHandler<ProtocolMessageArgs<RequestSessionMessage>> comp;
			EventHandler<ProtocolMessageArgs<RequestSessionMessage>> current = this._RequestSessionRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<RequestSessionMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<RequestSessionMessage>>>(ref this._RequestSessionRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region SaveSessionRequestReceived event

	/// <summary>
	/// Handlers for SaveSession messages of Class Request.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<SaveSessionMessage>> _SaveSessionRequestReceived;
	/// <summary>
	/// Fires when SaveSession request received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<SaveSessionMessage>> SaveSessionRequestReceived
	{
		// Subscribing from inside a SaveSession handler is allowed. The new handler joins the list
		// for later messages, not the one being dispatched.
		add
		{
			EventHandler<ProtocolMessageArgs<SaveSessionMessage>> orig;
			EventHandler<ProtocolMessageArgs<SaveSessionMessage>> comp;
			EventHandler<ProtocolMessageArgs<SaveSessionMessage>> current = this._SaveSessionRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SaveSessionMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SaveSessionMessage>>>(ref this._SaveSessionRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Same removal loop. The field ends up null once the last SaveSession handler is detached.
		remove
		{
			EventHandler<ProtocolMessageArgs<SaveSessionMessage>> orig;
			EventHandler<ProtocolMessageArgs<SaveSessionMessage>> comp;
			EventHandler<ProtocolMessageArgs<SaveSessionMessage>> current = this._SaveSessionRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SaveSessionMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SaveSessionMessage>>>(ref this._SaveSessionRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region SaveNewSessionRequestReceived event

	/// <summary>
	/// Handlers for SaveNewSession messages of Class Request. This field is separate from
	/// SaveSessionRequestReceived, and each event gets only its own message type.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>> _SaveNewSessionRequestReceived;
	/// <summary>
	/// Fires when SaveNewSession request received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>> SaveNewSessionRequestReceived
	{
		// Publishing happens only through CompareExchange, so every reader of the field sees
		// either the whole old list or the whole new one, never a partly built one.
		add
		{
			EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>> orig;
			EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>> comp;
			EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>> current = this._SaveNewSessionRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>>>(ref this._SaveNewSessionRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Removal leaves the other SaveNewSession subscribers in their original order.
		remove
		{
			EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>> orig;
			EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>> comp;
			EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>> current = this._SaveNewSessionRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SaveNewSessionMessage>>>(ref this._SaveNewSessionRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region SessionDataResponseReceived event

	/// <summary>
	/// Handlers for SessionData messages of Class Response; a SessionData message of any other
	/// class is decoded and ignored.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<SessionDataMessage>> _SessionDataResponseReceived;
	/// <summary>
	/// Fires when SessionData response received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<SessionDataMessage>> SessionDataResponseReceived
	{
		// Subscription uses the same lock-free pattern. No lock object is shared between events,
		// so adding to one event never waits on another.
		add
		{
			EventHandler<ProtocolMessageArgs<SessionDataMessage>> orig;
			EventHandler<ProtocolMessageArgs<SessionDataMessage>> comp;
			EventHandler<ProtocolMessageArgs<SessionDataMessage>> current = this._SessionDataResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SessionDataMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SessionDataMessage>>>(ref this._SessionDataResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Detaching from SessionDataResponseReceived affects only messages dispatched after the
		// swap succeeds.
		remove
		{
			EventHandler<ProtocolMessageArgs<SessionDataMessage>> orig;
			EventHandler<ProtocolMessageArgs<SessionDataMessage>> comp;
			EventHandler<ProtocolMessageArgs<SessionDataMessage>> current = this._SessionDataResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SessionDataMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SessionDataMessage>>>(ref this._SessionDataResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region DatabaseErrorResponseReceived event

	/// <summary>
	/// Handlers for DatabaseError messages of Class Response, the only class that case accepts.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>> _DatabaseErrorResponseReceived;
	/// <summary>
	/// Fires when DatabaseError response received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>> DatabaseErrorResponseReceived
	{
		// If two threads add the same handler at once, both swaps eventually succeed and the
		// handler appears twice in the list.
		add
		{
			EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>> orig;
			EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>> comp;
			EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>> current = this._DatabaseErrorResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>>>(ref this._DatabaseErrorResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// To fully detach a handler that was added n times, the caller must remove it n times.
		remove
		{
			EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>> orig;
			EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>> comp;
			EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>> current = this._DatabaseErrorResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<DatabaseErrorMessage>>>(ref this._DatabaseErrorResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region SaveMediaInfoRequestReceived event

	/// <summary>
	/// Handlers for SaveMediaInfo messages of Class Request.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>> _SaveMediaInfoRequestReceived;
	/// <summary>
	/// Fires when SaveMediaInfo request received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>> SaveMediaInfoRequestReceived
	{
		// orig keeps the list this pass was built from. CompareExchange compares against it by
		// reference to detect a change made by another thread.
		add
		{
			EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>> orig;
			EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>> comp;
			EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>> current = this._SaveMediaInfoRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>>>(ref this._SaveMediaInfoRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// The removal loop ends only when this thread's own swap has replaced exactly the list it
		// computed from.
		remove
		{
			EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>> orig;
			EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>> comp;
			EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>> current = this._SaveMediaInfoRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SaveMediaInfoMessage>>>(ref this._SaveMediaInfoRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region RequestMixerConfigurationRequestReceived event

	/// <summary>
	/// Handlers for RequestMixerConfiguration messages of Class Request.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>> _RequestMixerConfigurationRequestReceived;
	/// <summary>
	/// Fires when RequestMixerConfiguration request received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>> RequestMixerConfigurationRequestReceived
	{
		// The same add loop as the other events; only the delegate type and backing field differ.
		add
		{
			EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>> orig;
			EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>> comp;
			EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>> current = this._RequestMixerConfigurationRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>>>(ref this._RequestMixerConfigurationRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Removal with a handler list that is already null returns null, and the swap stores null
		// again.
		remove
		{
			EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>> orig;
			EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>> comp;
			EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>> current = this._RequestMixerConfigurationRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<RequestMixerConfigurationMessage>>>(ref this._RequestMixerConfigurationRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region MixerConfigurationResponseReceived event

	/// <summary>
	/// Handlers for MixerConfiguration messages of Class Response. The same type with Class Event
	/// goes to MixerConfigurationEventReceived, and both fields take the same message class.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> _MixerConfigurationResponseReceived;
	/// <summary>
	/// Fires when MixerConfiguration response received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> MixerConfigurationResponseReceived
	{
		// Each of the two MixerConfiguration events has its own field and loop. Subscribing to one
		// never changes the other's list.
		add
		{
			EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> orig;
			EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> comp;
			EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> current = this._MixerConfigurationResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>>>(ref this._MixerConfigurationResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Removing from this event does not touch the Event-class field below, even for the same
		// handler method.
		remove
		{
			EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> orig;
			EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> comp;
			EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> current = this._MixerConfigurationResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>>>(ref this._MixerConfigurationResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region MixerConfigurationEventReceived event

	/// <summary>
	/// Handlers for MixerConfiguration messages of Class Event. HandleMessage checks this branch
	/// after the Response branch for the same decoded message.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> _MixerConfigurationEventReceived;
	/// <summary>
	/// Fires when MixerConfiguration event received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> MixerConfigurationEventReceived
	{
		// Same compare-and-swap subscription; a handler meant for both MixerConfiguration classes
		// must be added to each event.
		add
		{
			EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> orig;
			EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> comp;
			EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> current = this._MixerConfigurationEventReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>>>(ref this._MixerConfigurationEventReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Same compare-and-swap removal; the loop ends only when the swap replaced this event's
		// own field.
		remove
		{
			EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> orig;
			EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> comp;
			EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>> current = this._MixerConfigurationEventReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<MixerConfigurationMessage>>>(ref this._MixerConfigurationEventReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region DeleteSessionMediaInfoRequestReceived event

	/// <summary>
	/// Handlers for DeleteSessionMediaInfo messages of Class Request. The Response class of the
	/// same type has its own field below.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> _DeleteSessionMediaInfoRequestReceived;
	/// <summary>
	/// Fires when DeleteSessionMediaInfo request received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> DeleteSessionMediaInfoRequestReceived
	{
		// The request and response events share a message type but not a list, so each needs its
		// own subscription.
		add
		{
			EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> orig;
			EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> comp;
			EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> current = this._DeleteSessionMediaInfoRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>>>(ref this._DeleteSessionMediaInfoRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Detaching leaves the response-side list of DeleteSessionMediaInfo untouched.
		remove
		{
			EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> orig;
			EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> comp;
			EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> current = this._DeleteSessionMediaInfoRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>>>(ref this._DeleteSessionMediaInfoRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region DeleteSessionMediaInfoResponseReceived event

	/// <summary>
	/// Handlers for DeleteSessionMediaInfo messages of Class Response.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> _DeleteSessionMediaInfoResponseReceived;
	/// <summary>
	/// Fires when DeleteSessionMediaInfo response received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> DeleteSessionMediaInfoResponseReceived
	{
		// The add loop retries until this thread's combined list is the one stored.
		add
		{
			EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> orig;
			EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> comp;
			EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> current = this._DeleteSessionMediaInfoResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>>>(ref this._DeleteSessionMediaInfoResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// The remove loop retries until this thread's reduced list is the one stored.
		remove
		{
			EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> orig;
			EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> comp;
			EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>> current = this._DeleteSessionMediaInfoResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<DeleteSessionMediaInfoMessage>>>(ref this._DeleteSessionMediaInfoResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region SaveDeviceRequestReceived event

	/// <summary>
	/// Handlers for SaveDevice messages of Class Request. The same SaveDeviceMessage type also
	/// feeds the response event below.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> _SaveDeviceRequestReceived;
	/// <summary>
	/// Fires when SaveDevice request received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> SaveDeviceRequestReceived
	{
		// Subscription to the request side only. The swap targets _SaveDeviceRequestReceived
		// alone.
		add
		{
			EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> orig;
			EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> comp;
			EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> current = this._SaveDeviceRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SaveDeviceMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SaveDeviceMessage>>>(ref this._SaveDeviceRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Removing the only handler sets the field to null, after which the Request branch passes
		// null to FireEvent.
		remove
		{
			EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> orig;
			EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> comp;
			EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> current = this._SaveDeviceRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SaveDeviceMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SaveDeviceMessage>>>(ref this._SaveDeviceRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region SaveDeviceResponseReceived event

	/// <summary>
	/// Handlers for SaveDevice messages of Class Response.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> _SaveDeviceResponseReceived;
	/// <summary>
	/// Fires when SaveDevice response received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> SaveDeviceResponseReceived
	{
		// Same add loop; concurrent adds to this event and the request event never conflict,
		// because they swap different fields.
		add
		{
			EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> orig;
			EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> comp;
			EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> current = this._SaveDeviceResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SaveDeviceMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SaveDeviceMessage>>>(ref this._SaveDeviceResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Same removal loop; a handler never attached here is a no-op to remove.
		remove
		{
			EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> orig;
			EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> comp;
			EventHandler<ProtocolMessageArgs<SaveDeviceMessage>> current = this._SaveDeviceResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SaveDeviceMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SaveDeviceMessage>>>(ref this._SaveDeviceResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region UpdateSessionMediaInfoDurationRequestReceived event

	/// <summary>
	/// Handlers for UpdateSessionMediaInfoDuration messages of Class Request.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> _UpdateSessionMediaInfoDurationRequestReceived;
	/// <summary>
	/// Fires when UpdateSessionMediaInfoDuration request received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> UpdateSessionMediaInfoDurationRequestReceived
	{
		// The loop adds value to the request-side duration list only.
		add
		{
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> orig;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> comp;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> current = this._UpdateSessionMediaInfoDurationRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>>>(ref this._UpdateSessionMediaInfoDurationRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// The loop removes value from the request-side duration list only.
		remove
		{
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> orig;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> comp;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> current = this._UpdateSessionMediaInfoDurationRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>>>(ref this._UpdateSessionMediaInfoDurationRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region UpdateSessionMediaInfoDurationResponseReceived event

	/// <summary>
	/// Handlers for UpdateSessionMediaInfoDuration messages of Class Response.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> _UpdateSessionMediaInfoDurationResponseReceived;
	/// <summary>
	/// Fires when UpdateSessionMediaInfoDuration response received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> UpdateSessionMediaInfoDurationResponseReceived
	{
		// The add loop follows the shared pattern: snapshot, combine, swap, and retry on conflict.
		add
		{
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> orig;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> comp;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> current = this._UpdateSessionMediaInfoDurationResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>>>(ref this._UpdateSessionMediaInfoDurationResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// The remove loop follows the shared pattern: snapshot, remove, swap, and retry on
		// conflict.
		remove
		{
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> orig;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> comp;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>> current = this._UpdateSessionMediaInfoDurationResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>>>(ref this._UpdateSessionMediaInfoDurationResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region UpdateSessionMediaInfoStatusRequestReceived event

	/// <summary>
	/// Handlers for UpdateSessionMediaInfoStatus messages of Class Request.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> _UpdateSessionMediaInfoStatusRequestReceived;
	/// <summary>
	/// Fires when UpdateSessionMediaInfoStatus request received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> UpdateSessionMediaInfoStatusRequestReceived
	{
		// Subscription to the request side of the status update.
		add
		{
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> orig;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> comp;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> current = this._UpdateSessionMediaInfoStatusRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>>>(ref this._UpdateSessionMediaInfoStatusRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Unsubscription from the request side of the status update.
		remove
		{
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> orig;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> comp;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> current = this._UpdateSessionMediaInfoStatusRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>>>(ref this._UpdateSessionMediaInfoStatusRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region UpdateSessionMediaInfoStatusResponseReceived event

	/// <summary>
	/// Handlers for UpdateSessionMediaInfoStatus messages of Class Response.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> _UpdateSessionMediaInfoStatusResponseReceived;
	/// <summary>
	/// Fires when UpdateSessionMediaInfoStatus response received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> UpdateSessionMediaInfoStatusResponseReceived
	{
		// The retry loop guards against a concurrent add or remove on this same field.
		add
		{
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> orig;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> comp;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> current = this._UpdateSessionMediaInfoStatusResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>>>(ref this._UpdateSessionMediaInfoStatusResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// The removal retry loop guards against the same races as the add accessor.
		remove
		{
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> orig;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> comp;
			EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>> current = this._UpdateSessionMediaInfoStatusResponseReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>>>(ref this._UpdateSessionMediaInfoStatusResponseReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion
	#region SyncMixerConfigurationRequestReceived event

	/// <summary>
	/// Handlers for SyncMixerConfiguration messages of Class Request. This is the only class that
	/// case routes anywhere.
	/// </summary>
	private EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>> _SyncMixerConfigurationRequestReceived;
	/// <summary>
	/// Fires when SyncMixerConfiguration request received
	/// </summary>
	public event EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>> SyncMixerConfigurationRequestReceived
	{
		// Same lock-free add as every other event in this class.
		add
		{
			EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>> orig;
			EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>> comp;
			EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>> current = this._SyncMixerConfigurationRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>>)Delegate.Combine(orig, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>>>(ref this._SyncMixerConfigurationRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
		// Same lock-free remove as every other event in this class.
		remove
		{
			EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>> orig;
			EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>> comp;
			EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>> current = this._SyncMixerConfigurationRequestReceived;
			do
			{
				orig = current;
				comp = (EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>>)Delegate.Remove(orig, value);
				current = Interlocked.CompareExchange<EventHandler<ProtocolMessageArgs<SyncMixerConfigurationMessage>>>(ref this._SyncMixerConfigurationRequestReceived, comp, orig);
			} while ((object)current != (object)orig);
		}
	}
	
	#endregion

	/// <summary>
	/// Entry point for every incoming message. It picks the payload class from MessageType and the
	/// event field from Class, then hands the field's current list and the caller's sender to
	/// FireEvent. It is virtual, so a derived switch can intercept or extend routing before or
	/// instead of this one.
	/// </summary>
	public virtual void HandleMessage(object sender, Message message)
	{
		// A MessageType not listed below matches no case. There is no default branch, so such
		// messages return without building a payload or raising an event.
		switch (message.MessageType)
		{
			case MessageTypes.RequestDatabaseStatus:
			// The payload is wrapped before Class is checked, so a RequestDatabaseStatus message
			// of another class is still constructed and then dropped. Each local shares its type's
			// name. C# resolves the generic argument to the type and the constructor argument to
			// the local.
			RequestDatabaseStatusMessage RequestDatabaseStatusMessage = new RequestDatabaseStatusMessage(message.GetMessage());
			if (message.Class == Classes.Request)
			{
				// The field is read once, when the argument is evaluated. A handler added or
				// removed on another thread during dispatch therefore affects only later messages.
				FireEvent(_RequestDatabaseStatusRequestReceived, new ProtocolMessageArgs<RequestDatabaseStatusMessage>(RequestDatabaseStatusMessage), sender);
				
				
			}
			
			// All case sections share one declaration space. Any new case must declare a local
			// whose name no other section uses, or the file will not compile.
			break;
			case MessageTypes.DatabaseStatus:
			// One DatabaseStatusMessage instance serves both the Event and the Response branch
			// below.
			DatabaseStatusMessage DatabaseStatusMessage = new DatabaseStatusMessage(message.GetMessage());
			if (message.Class == Classes.Event)
			{
				FireEvent(_DatabaseStatusEventReceived, new ProtocolMessageArgs<DatabaseStatusMessage>(DatabaseStatusMessage), sender);
				
			}
			// This is a separate if rather than else-if. Because it compares Class with a
			// different value than the check above, at most one of the two branches matches a
			// given Class.
			if (message.Class == Classes.Response)
			{
				FireEvent(_DatabaseStatusResponseReceived, new ProtocolMessageArgs<DatabaseStatusMessage>(DatabaseStatusMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.MasterUpdated:
			// MasterUpdated is routed only for Class Event.
			MasterUpdatedMessage MasterUpdatedMessage = new MasterUpdatedMessage(message.GetMessage());
			if (message.Class == Classes.Event)
			{
				FireEvent(_MasterUpdatedEventReceived, new ProtocolMessageArgs<MasterUpdatedMessage>(MasterUpdatedMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.SessionUpdated:
			// SessionUpdated is routed only for Class Event; other classes end at the break.
			SessionUpdatedMessage SessionUpdatedMessage = new SessionUpdatedMessage(message.GetMessage());
			if (message.Class == Classes.Event)
			{
				FireEvent(_SessionUpdatedEventReceived, new ProtocolMessageArgs<SessionUpdatedMessage>(SessionUpdatedMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.ScheduleUpdated:
			// ScheduleUpdated is routed only for Class Event.
			ScheduleUpdatedMessage ScheduleUpdatedMessage = new ScheduleUpdatedMessage(message.GetMessage());
			if (message.Class == Classes.Event)
			{
				FireEvent(_ScheduleUpdatedEventReceived, new ProtocolMessageArgs<ScheduleUpdatedMessage>(ScheduleUpdatedMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.RequestSession:
			// RequestSession is routed only for Class Request.
			RequestSessionMessage RequestSessionMessage = new RequestSessionMessage(message.GetMessage());
			if (message.Class == Classes.Request)
			{
				FireEvent(_RequestSessionRequestReceived, new ProtocolMessageArgs<RequestSessionMessage>(RequestSessionMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.SaveSession:
			// SaveSession is routed only for Class Request.
			SaveSessionMessage SaveSessionMessage = new SaveSessionMessage(message.GetMessage());
			if (message.Class == Classes.Request)
			{
				FireEvent(_SaveSessionRequestReceived, new ProtocolMessageArgs<SaveSessionMessage>(SaveSessionMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.SaveNewSession:
			// SaveNewSession is routed only for Class Request, to its own event, distinct from
			// SaveSession.
			SaveNewSessionMessage SaveNewSessionMessage = new SaveNewSessionMessage(message.GetMessage());
			if (message.Class == Classes.Request)
			{
				FireEvent(_SaveNewSessionRequestReceived, new ProtocolMessageArgs<SaveNewSessionMessage>(SaveNewSessionMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.SessionData:
			// SessionData is routed only for Class Response.
			SessionDataMessage SessionDataMessage = new SessionDataMessage(message.GetMessage());
			if (message.Class == Classes.Response)
			{
				FireEvent(_SessionDataResponseReceived, new ProtocolMessageArgs<SessionDataMessage>(SessionDataMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.DatabaseError:
			// DatabaseError is routed only for Class Response; a DatabaseError message of any
			// other class raises nothing.
			DatabaseErrorMessage DatabaseErrorMessage = new DatabaseErrorMessage(message.GetMessage());
			if (message.Class == Classes.Response)
			{
				FireEvent(_DatabaseErrorResponseReceived, new ProtocolMessageArgs<DatabaseErrorMessage>(DatabaseErrorMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.SaveMediaInfo:
			// SaveMediaInfo is routed only for Class Request.
			SaveMediaInfoMessage SaveMediaInfoMessage = new SaveMediaInfoMessage(message.GetMessage());
			if (message.Class == Classes.Request)
			{
				FireEvent(_SaveMediaInfoRequestReceived, new ProtocolMessageArgs<SaveMediaInfoMessage>(SaveMediaInfoMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.RequestMixerConfiguration:
			// RequestMixerConfiguration is routed only for Class Request.
			RequestMixerConfigurationMessage RequestMixerConfigurationMessage = new RequestMixerConfigurationMessage(message.GetMessage());
			if (message.Class == Classes.Request)
			{
				FireEvent(_RequestMixerConfigurationRequestReceived, new ProtocolMessageArgs<RequestMixerConfigurationMessage>(RequestMixerConfigurationMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.MixerConfiguration:
			// MixerConfiguration has two routes: Response goes to the response event, and Event
			// goes to the event below. Request has no branch.
			MixerConfigurationMessage MixerConfigurationMessage = new MixerConfigurationMessage(message.GetMessage());
			if (message.Class == Classes.Response)
			{
				FireEvent(_MixerConfigurationResponseReceived, new ProtocolMessageArgs<MixerConfigurationMessage>(MixerConfigurationMessage), sender);
				
			}
			if (message.Class == Classes.Event)
			{
				FireEvent(_MixerConfigurationEventReceived, new ProtocolMessageArgs<MixerConfigurationMessage>(MixerConfigurationMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.DeleteSessionMediaInfo:
			// DeleteSessionMediaInfo routes Request and Response to separate events sharing one
			// payload class.
			DeleteSessionMediaInfoMessage DeleteSessionMediaInfoMessage = new DeleteSessionMediaInfoMessage(message.GetMessage());
			if (message.Class == Classes.Request)
			{
				FireEvent(_DeleteSessionMediaInfoRequestReceived, new ProtocolMessageArgs<DeleteSessionMediaInfoMessage>(DeleteSessionMediaInfoMessage), sender);
				
			}
			if (message.Class == Classes.Response)
			{
				FireEvent(_DeleteSessionMediaInfoResponseReceived, new ProtocolMessageArgs<DeleteSessionMediaInfoMessage>(DeleteSessionMediaInfoMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.SaveDevice:
			// SaveDevice routes Request and Response to separate events; any other class is
			// dropped.
			SaveDeviceMessage SaveDeviceMessage = new SaveDeviceMessage(message.GetMessage());
			if (message.Class == Classes.Request)
			{
				FireEvent(_SaveDeviceRequestReceived, new ProtocolMessageArgs<SaveDeviceMessage>(SaveDeviceMessage), sender);
				
			}
			if (message.Class == Classes.Response)
			{
				FireEvent(_SaveDeviceResponseReceived, new ProtocolMessageArgs<SaveDeviceMessage>(SaveDeviceMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.UpdateSessionMediaInfoDuration:
			// UpdateSessionMediaInfoDuration routes Request and Response separately.
			UpdateSessionMediaInfoDurationMessage UpdateSessionMediaInfoDurationMessage = new UpdateSessionMediaInfoDurationMessage(message.GetMessage());
			if (message.Class == Classes.Request)
			{
				FireEvent(_UpdateSessionMediaInfoDurationRequestReceived, new ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>(UpdateSessionMediaInfoDurationMessage), sender);
				
			}
			if (message.Class == Classes.Response)
			{
				FireEvent(_UpdateSessionMediaInfoDurationResponseReceived, new ProtocolMessageArgs<UpdateSessionMediaInfoDurationMessage>(UpdateSessionMediaInfoDurationMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.UpdateSessionMediaInfoStatus:
			// UpdateSessionMediaInfoStatus routes Request and Response separately.
			UpdateSessionMediaInfoStatusMessage UpdateSessionMediaInfoStatusMessage = new UpdateSessionMediaInfoStatusMessage(message.GetMessage());
			if (message.Class == Classes.Request)
			{
				FireEvent(_UpdateSessionMediaInfoStatusRequestReceived, new ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>(UpdateSessionMediaInfoStatusMessage), sender);
				
			}
			if (message.Class == Classes.Response)
			{
				FireEvent(_UpdateSessionMediaInfoStatusResponseReceived, new ProtocolMessageArgs<UpdateSessionMediaInfoStatusMessage>(UpdateSessionMediaInfoStatusMessage), sender);
				
				
			}
			
			break;
			case MessageTypes.SyncMixerConfiguration:
			// SyncMixerConfiguration is routed only for Class Request. It is the last listed type,
			// and anything past it has no case.
			SyncMixerConfigurationMessage SyncMixerConfigurationMessage = new SyncMixerConfigurationMessage(message.GetMessage());
			if (message.Class == Classes.Request)
			{
				FireEvent(_SyncMixerConfigurationRequestReceived, new ProtocolMessageArgs<SyncMixerConfigurationMessage>(SyncMixerConfigurationMessage), sender);
				
			}
			
			break;
		}
	}
}
}
