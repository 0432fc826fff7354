/*
 * Classes that link panels to one another. CrossRefresh rewrites the labels of named effect panels
 * from the linked configuration when an event panel's value changes, and CrossJump reports whether
 * a jump applies by evaluating a logical condition over cause panels. CrossChain and CrossFeed
 * wire one panel's event to another's handler, and CrossFeed can also copy values index by index.
 * A change is detected by comparing an event panel's strValue with its currStrValue, and only
 * CrossRefresh brings the two back in step.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace belberia
{
	public class CrossRefresh
	{
		private ActivePanel[] arrEffect;
		private ActivePanel[] arrEvent;
		/// <summary>
		/// Set by SetLink; CheckAndRefreshPar reads it for NameProfile and trafile effects, so
		/// SetLink must come first.
		/// </summary>
		private CfgObject refCfgo;
		/// <summary>
		/// Milliseconds slept after each changed event is handled.
		/// </summary>
		private int delay;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CrossRefresh(ActivePanel[] events, ActivePanel[] effects, int dl)
		{
			this.arrEvent=events;
			this.arrEffect=effects;
			this.delay=dl;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetLink(CfgObject cfgo)
		{
			this.refCfgo = cfgo;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void CheckAndRefreshPar(object sender)
		{
			for(int i=0; i<this.arrEvent.Length; i++)
			{
				// Every changed event rewrites all matching effects again, so two changed events
				// refresh them twice and sleep twice.
				if(this.arrEvent[i].strValue != this.arrEvent[i].currStrValue)
				{
					for(int k=0; k<this.arrEffect.Length; k++)
					{
						// Effects are chosen by control Name and any other name is left untouched;
						// the text goes to the first label of the panel's ctrl.
						if(this.arrEffect[k].Name == "NameProfile")
						{
							if(this.refCfgo.isBigProfile == true)
							{
								((Label)this.arrEffect[k].ctrl.arrBPELabel[0]).Text = this.refCfgo.bigProfileName;
							}
							else
							{
								((Label)this.arrEffect[k].ctrl.arrBPELabel[0]).Text = this.arrEffect[k].ctrl.defaultMessage;
							}
						}
						else
						{
							if(this.arrEffect[k].Name == "NameTrafileLow" || this.arrEffect[k].Name == "NameTrafileHigh")
							{
								// HITL modes use the path under User.exTraBase with the ex
								// trafiles, other modes User.traBase; a missing file shows the
								// control's defaultMessage.
								if(User.modality == UserModality.HITL || User.modality == UserModality.HITLhw)
								{
									if(this.arrEffect[k].Name == "NameTrafileLow")
									{
										if(this.refCfgo.exTrafileLowExist == true)
										{
											((Label)this.arrEffect[k].ctrl.arrBPELabel[0]).Text = User.exTraBase + "\\" + this.refCfgo.exTrafileLow.fileName;
										}
										else
										{
											((Label)this.arrEffect[k].ctrl.arrBPELabel[0]).Text = this.arrEffect[k].ctrl.defaultMessage;
										}
									}
									else
									{
										if(this.refCfgo.exTrafileHighExist == true)
										{
											((Label)this.arrEffect[k].ctrl.arrBPELabel[0]).Text = User.exTraBase + "\\" + this.refCfgo.exTrafileHigh.fileName;
										}
										else
										{
											((Label)this.arrEffect[k].ctrl.arrBPELabel[0]).Text = this.arrEffect[k].ctrl.defaultMessage;
										}
									}
									
								}
								else
								{
								
									if(this.arrEffect[k].Name == "NameTrafileLow")
									{
										if(this.refCfgo.trafileLowExist == true)
										{
											((Label)this.arrEffect[k].ctrl.arrBPELabel[0]).Text = User.traBase + "\\" + this.refCfgo.trafileLow.fileName;
										}
										else
										{
											((Label)this.arrEffect[k].ctrl.arrBPELabel[0]).Text = this.arrEffect[k].ctrl.defaultMessage;
										}
									}
									else
									{
										if(this.refCfgo.trafileHighExist == true)
										{
											((Label)this.arrEffect[k].ctrl.arrBPELabel[0]).Text = User.traBase + "\\" + this.refCfgo.trafileHigh.fileName;
										}
										else
										{
											((Label)this.arrEffect[k].ctrl.arrBPELabel[0]).Text = this.arrEffect[k].ctrl.defaultMessage;
										}
									}
								}
								
							}
						}
					}
					// Blocks the calling thread for delay milliseconds, then marks the event
					// handled by copying strValue into currStrValue.
					Thread.Sleep(this.delay);
					arrEvent[i].currStrValue = arrEvent[i].strValue;
				}
			}
		}
	}
	
	public class CrossJump
	{
		private ActivePanel[] arrCause;
		private ActivePanel[] arrEvent;
		private object jumpTarget;
		
		private string enableCondition;
		
		/// <summary>
		/// Bound to refLEP.EvalLogical at construction, so refLEP must not be null there.
		/// </summary>
		private EvalArrLogicalDelegate EvalArrCondition;
		private object res;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CrossJump(ActivePanel[] causes, ActivePanel[] events, object effect, string condition, LogicalExpressionParser refLEP)
		{
			this.arrCause = causes;
			this.arrEvent = events;
			
			this.jumpTarget = effect;
			
			this.enableCondition = condition;
			this.EvalArrCondition = new EvalArrLogicalDelegate(refLEP.EvalLogical);
			this.res = new object();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public object CheckAndGetJumpTarget(object sender)
		{
			for(int i=0; i<this.arrEvent.Length; i++)
			{
				// sender must be a CommandsGenericObject or the cast throws; for a hidden section
				// the first event counts as triggered even if unchanged. The first triggered event
				// decides the result, and currStrValue is not updated here.
				if(this.arrEvent[i].strValue != this.arrEvent[i].currStrValue || ((CommandsGenericObject)sender).hidden == true)
				{
					// With a condition, the parser's result over the cause panels is returned;
					// with a null or empty one, a boxed true.
					if(this.enableCondition != null && this.enableCondition.Length != 0)
					{
						return this.EvalArrCondition(this.enableCondition, this.arrCause);
					}
					else
					{
						return (Boolean) true;
					}
				}
			}
			// A fresh plain object, neither true nor false, means no event triggered, which is
			// also the result when arrEvent is empty.
			return new object();
		}
	}
	
	public class CrossChain
	{
		private DoPanel chainTrigger;
		private DoPanel chainTarget;
		
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CrossChain(DoPanel eventD, DoPanel effectD)
		{
			// Each CrossChain built adds another subscription, so two built for the same pair run
			// the target handler twice.
			this.chainTrigger = eventD;
			this.chainTarget = effectD;
			// the target starts when the trigger ends
			this.chainTrigger.ChainEvent += this.chainTarget.FromChainedObject_Received;
		}
	}

	public class CrossFeed
	{
		private ParameterPanel[] arrCondition;
		private ActivePanel[] arrEvent;
		private string[] arrStrVal;
		private ActivePanel[] arrEffect;
		private DoPanel currDoPanel;
		private ActivePanel currActivePanel;
		
		private DoPanel sourceDoPanel;
		private CollaudoPanel targetCollaudoPanel;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CrossFeed(DoPanel source, ActivePanel target)
		{
			this.sourceDoPanel=source;
			// The cast throws InvalidCastException unless target is a CollaudoPanel; this
			// constructor leaves the arrays read by CheckAndFeedPar null.
			this.targetCollaudoPanel=(CollaudoPanel) target;
			// the result of the source's sequence goes to the registration
			this.sourceDoPanel.FeedEvent += this.targetCollaudoPanel.Feed_DataReceived;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CrossFeed(ParameterPanel[] conditions, ActivePanel[] events, ActivePanel[] effects)
		{
			// Only this constructor sets what CheckAndFeedPar reads.
			this.arrCondition=conditions;
			this.arrEvent=events;
			this.arrEffect=effects;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void CheckAndFeedPar(object sender)
		{
			for(int i=0; i<this.arrEvent.Length; i++)
			{
				if(this.arrEvent[i].strValue != this.arrEvent[i].currStrValue)
				{
					// Recupero valori stringa e trasferisco
					for(int k=0; k<this.arrCondition.Length; k++)
					{
						// Copies by index, so arrEffect needs at least as many entries as
						// arrCondition; currStrValue is not updated, so each call copies again
						// while the difference lasts.
						this.arrEffect[k].strValue=this.arrCondition[k].strValue;
					}
				}
			}
		}
		
	}
}
