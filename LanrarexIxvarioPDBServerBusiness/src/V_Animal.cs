/*
 * Holds one animal group's counts (mortality, animals placed, updated total, growth day and group
 * number) as a serializable entity whose property setters set Changed. Several fields keep a
 * paired OrgValue copy that serves as a baseline: setting AddMortality or AnimalPlaced recomputes
 * AnimalUpdate from the AnimalUpdate baseline plus the change in placed animals minus mortality.
 * The first AnimalPlaced assignment only records that baseline. NewGroupChange either starts a
 * fresh group or puts the saved values back. Serialization goes through SerializationHelper in
 * both directions.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{

	/// <summary>
	/// Entity To Contain Animal  Data
	/// </summary>
	[Serializable]
	public class V_Animal : Lanrarex.Ixvario.PDBServer.BusinessEntities.V_Changed , ISerializable
    {
        #region "Private/protected instance fields"
        private short _AddMortality;

        private
            short
            _AddMortalityOrgValue;
            private
            ushort
            _AnimalPlaced;

            private
            ushort
            _AnimalPlacedOrgValue;
            private
            ushort
            _AnimalUpdate;

            private
            ushort
            _AnimalUpdateOrgValue;
            private
            short
                _GrowthDay;
            private
            short
                _GrowthDayOrgValue;
            private
            YES_NO _NewGroup;

            private
            int
            _GroupNumber;

            private
            int
            _GroupNumberOrgValue;
        #endregion "Private/protected instance fields"

        #region "Constructors"

        public V_Animal()
        {
        }

        /// <summary>
        /// Deserialization runs between the base class's storeCurrentValue and restoreCurrentValue
        /// calls, so the helper's field writes are wrapped by that pair rather than left standing
        /// alone.
        /// </summary>
        public V_Animal(SerializationInfo info, StreamingContext context)
		{
			this.storeCurrentValue(info,context);
			SerializationHelper.
deserializeObject(info, this);
			this.restoreCurrentValue();
		} // End of V_Animal(SerializationInfo info, StreamingContext context)

        #endregion "Constructors"

        #region "Public Properties  "

        public short
            AddMortality
        {
            get
            { return _AddMortality; }
            set
            {
                _AddMortality = value;
                _AddMortalityOrgValue = value;
                // The sum is computed in int because ushort and short operands are promoted, so a
                // negative result is compared before the cast and clamped to 0 instead of
                // wrapping. Example: update baseline 100, placed baseline 50, placed now 60,
                // mortality 5 gives 100 + 10 - 5 = 105, while mortality 200 gives 0.
                _AnimalUpdate = (ushort)((_AnimalUpdateOrgValue + (_AnimalPlaced - _AnimalPlacedOrgValue)) - _AddMortality > 0 ? _AnimalUpdateOrgValue + (_AnimalPlaced - _AnimalPlacedOrgValue) - _AddMortality : 0);
                Changed = true;
            }
        }

        public ushort
            AnimalPlaced
        {
            get
            { return _AnimalPlaced; }
            set
            {
                // firstTime starts true, so the first assignment stores the value as both current
                // and baseline without touching AnimalUpdate. Every later assignment moves
                // AnimalUpdate by the difference from that baseline.
                if (!firstTime)  // only first time set default value = changed value
                {
                    _AnimalPlaced = value;
                    _AnimalUpdate = (ushort)((_AnimalUpdateOrgValue + (_AnimalPlaced - _AnimalPlacedOrgValue)) - _AddMortality > 0 ? _AnimalUpdateOrgValue + (_AnimalPlaced - _AnimalPlacedOrgValue) - _AddMortality : 0);
                }
                else
                {
                    firstTime = false;
                    _AnimalPlaced = value;
                    _AnimalPlacedOrgValue = value;
                }
                Changed = true;
            }
        }

        public ushort
            AnimalUpdate
        {
            get
            { return _AnimalUpdate; }
            set
            {
                _AnimalUpdate = value;
                // Setting AnimalUpdate directly also resets its baseline, so later AddMortality or
                // AnimalPlaced changes are applied on top of this value.
                _AnimalUpdateOrgValue = value;
                Changed = true;
            }
        }

        public short
            GrowthDay
        {
            get
            { return _GrowthDay; }
            set
            {
                _GrowthDay = value;
                _GrowthDayOrgValue = value;
                Changed = true;
            }
        }

        public YES_NO NewGroup
        {
            get
            { return _NewGroup; }
            set
            {
                _NewGroup = value;
                Changed = true;
            }
        }

        public int GroupNumber
        {
            get
            { return _GroupNumber; }
            set
            {
                _GroupNumber = value;
                Changed = true;
            }
        }

        #endregion "Public Properties  "

        #region "dataset custome properities"

        public void NewGroupChange(YES_NO val)
        {
            _NewGroup = val;
            // Choosing YES saves the growth day and group number, zeroes the counts and starts at
            // day 1 of the next group. Example: group 3 on day 20 becomes group 4 on day 1. Unlike
            // the setters, this method does not set Changed.
            if (_NewGroup == YES_NO.YES)
            {
                _GrowthDayOrgValue = _GrowthDay;
                _GroupNumberOrgValue = _GroupNumber;

                _AddMortality = 0;
                _AnimalPlaced = 0;
                _AnimalUpdate = 0;
                _GrowthDay = 1;
                _GroupNumber += 1;
            }
            else
            {
                // Only positive saved values are restored, so a zero baseline leaves the current
                // value as it is. AddMortality is not restored.
                if (_GrowthDayOrgValue > 0) _GrowthDay = _GrowthDayOrgValue;
                if (_GroupNumberOrgValue > 0) _GroupNumber = _GroupNumberOrgValue;

                if (_AnimalPlacedOrgValue > 0) _AnimalPlaced = _AnimalPlacedOrgValue;
                if (_AnimalUpdateOrgValue > 0) _AnimalUpdate = _AnimalUpdateOrgValue;
            }
        }
        #endregion "dataset custome properities"

        #region dataset

        /// <summary>
        /// The owning list is marked NonSerialized and stays null until assigned, which makes
        /// InvokeListChanged do nothing.
        /// </summary>
        [NonSerialized]
        public IList m_list = null;
        #endregion dataset

		#region collection customization

        /// <summary>
		/// Provides ability to invoke OnListChanged event. This method is for internal
		/// use only - do not call it in your code.
		/// </summary>	
		protected virtual new void InvokeListChanged(ListChangedEventArgs e) 
		{
			// Change notifications are forwarded to the owning list's InvokeOnListChanged only
			// when a list is attached.
			if(m_list != null)
				((V_RoomViewList_Adv)m_list).InvokeOnListChanged(e);
		}

		#endregion collection customization
        #region IGetObjectData

        public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

        #endregion IGetObjectData

        #region"Private Variable"
        /// <summary>
        /// Only the first AnimalPlaced assignment reads this flag while it is true, and that
        /// assignment clears it.
        /// </summary>
        private bool firstTime = true;
        #endregion
    }
}
