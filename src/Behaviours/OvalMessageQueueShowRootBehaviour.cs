/*
 * Base for show roots that take an Oval sender. Setting OvalSender stores the value before calling
 * the subclass hook, so the public getter returns the new sender inside that hook.
 */
using Oval;
using StagePresentation.Behaviours;

namespace Behaviours
{
	public abstract class OvalMessageQueueShowRootBehaviour :
		AbstractShowRootBehaviour<OvalMessageQueueShowRootBehaviour>
	{
		private IOvalSender _ovalSender;

		public IOvalSender OvalSender
		{
			get { return _ovalSender; }
			set
			{
				_ovalSender = value;
				OnOvalSenderSet(_ovalSender);
			}
		}

		protected abstract void OnOvalSenderSet(IOvalSender ovalSender);
	}
}
