/*
 * Base for show roots that need a data share and its peripheral-to-central listener. Each setter
 * stores its value and then calls the matching subclass hook, so the two hooks fire independently
 * in whatever order callers assign them. The protected getters let only subclasses read the values
 * back.
 */
using UnityEngine;

namespace StagePresentation.Behaviours
{
	public abstract class DataShareableShowRootBehaviour :AbstractShowRootBehaviour<DataShareableShowRootBehaviour>
	{
		private DataShare.IDataShareable _dataShare;
		private DataShare.IPeripheralToCentralListener _listener;

		public DataShare.IDataShareable DataShare
		{
			protected get { return _dataShare; }
			set
			{
				_dataShare = value;
				OnShareableSet(value);
			}
		}

		public DataShare.IPeripheralToCentralListener PeripheralToCentralListener
		{
			protected get { return _listener; }
			set
			{
				_listener = value;
				OnListenerSet(value);
			}
		}

		protected abstract void OnShareableSet(DataShare.IDataShareable shareable);

		protected abstract void OnListenerSet(DataShare.IPeripheralToCentralListener listener);
	}

}
