using PrineRo.Common.Extensions;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace PrineRo.Models.Models.Cases
{
    /// <summary>
    /// One end of a link between building blocks; each link is stored on both ends as the peer's
    /// Key.
    /// </summary>
    public class ConnectorM : ModelBase
    {
        private bool? isConnected;
        private ConnectorM() : base()
        {
            connectedIds = new List<Tuple<Guid, Guid>>();
        }

        public ConnectorM(IFlowPropertyM parentFlowPropertyM) : this()
        {
            ParentFlowPropertyM = parentFlowPropertyM;
        }

        public IFlowPropertyM ParentFlowPropertyM { get; set; }

        [DefaultValue(ConnectorDirectionEnum.Output)]
        public ConnectorDirectionEnum Direction { get; set; }

        [JsonIgnore]
        public bool IsConnected
        {
            get
            {
                // Computed lazily because the cached flag starts unset after construction or
                // deserialization.
                if (!isConnected.HasValue)
                {
                    UpdateIsConnected();
                }

                return isConnected.Value;
            }
            private set
            {
                isConnected = value;
            }
        }

        /// <summary>
        /// Kept public and settable so Json.NET can read and write it; callers go through
        /// ConnectedIds or the methods below.
        /// </summary>
        public List<Tuple<Guid, Guid>> connectedIds { get; set; }

        [JsonIgnore]
        public Tuple<Guid, Guid> Key => new Tuple<Guid, Guid>(ParentFlowPropertyM.ParentBuildingBlock.Id, this.Id);

        [JsonIgnore]
        public Type ValueType => ParentFlowPropertyM.ValueType;

        [JsonIgnore]
        public ReadOnlyCollection<Tuple<Guid, Guid>> ConnectedIds
        {
            get
            {
                return (connectedIds ?? new List<Tuple<Guid, Guid>>()).AsReadOnly();
            }
        }

        /// <summary>
        /// Json.NET naming convention: leaves connectedIds out of the output when it is null or
        /// empty.
        /// </summary>
        public bool ShouldSerializeconnectedIds()
        {
            return connectedIds?.Count > 0;
        }

        public void ReplaceConnectedIds(IEnumerable<Tuple<Guid, Guid>> newConnectedIds)
        {
            connectedIds = new List<Tuple<Guid, Guid>>();
            connectedIds.AddRange(newConnectedIds);

            UpdateIsConnected();
        }

        public void Connect(ConnectorM target, bool connectTarget)
        {
            connectedIds = connectedIds ?? new List<Tuple<Guid, Guid>>();
            // The early return on an existing key also stops the mutual call below from recursing
            // forever.
            if (target == null || connectedIds.Contains(target.Key))
            {
                return;
            }
            // Connect the target first with connectTarget false, so it adds only the back link and
            // returns.
            if (connectTarget)
            {
                target.Connect(this, false);
            }
            connectedIds.TryAdd(target.Key);

            UpdateIsConnected();
        }

        public void Disconnect(ConnectorM target, bool disconnectTarget, bool fullDisconnect)
        {
            if (target == null)
            {
                return;
            }
            if (connectedIds?.Contains(target.Key) != true)
            {
                return;
            }
            // The target is called with disconnectTarget false, which keeps the two sides from
            // calling each other endlessly.
            if (disconnectTarget)
            {
                target.Disconnect(this, false, fullDisconnect);
            }
            // Without fullDisconnect the key stays in the list and only the IsConnected flag is
            // recomputed.
            if (fullDisconnect)
            {
                connectedIds.Remove(target.Key);
            }

            UpdateIsConnected();
        }

        /// <summary>
        /// Removes one key from this side only; the peer keeps its link to this connector.
        /// </summary>
        public void Disconnect(Tuple<Guid, Guid> key)
        {
            if (connectedIds?.Contains(key) != true)
            {
                return;
            }

            connectedIds.Remove(key);

            UpdateIsConnected();
        }

        private void UpdateIsConnected() => IsConnected = (connectedIds != null && connectedIds.Any());
    }
}
