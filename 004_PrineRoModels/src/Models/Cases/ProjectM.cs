using System;
using PrineRo.Models.Constants;
using System.ComponentModel;
using PrineRo.Models.Models.Assets;

namespace PrineRo.Models.Models.Cases
{
    /// <summary>
    /// Project settings with value equality over the defaults, Title, Id and Description.
    /// </summary>
    public class ProjectM : AssetM
    {

        public ProjectM ()
        {
            DefaultVideoRecording = VideoRecordingEnum.HighQuality;
        }


        /// <summary>
        /// Must compare exactly the members hashed in GetHashCode, or equal projects could hash
        /// differently.
        /// </summary>
        protected bool Equals(ProjectM other)
        {
            return DefaultEnvironmentId.Equals(other.DefaultEnvironmentId) && 
                   DefaultTimeout == other.DefaultTimeout && 
                   DefaultVideoRecording == other.DefaultVideoRecording && 
                   string.Equals(Title, other.Title) && 
                   Id.Equals(other.Id) && 
                   string.Equals(Description, other.Description);
        }


        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if ( ReferenceEquals ( this , obj ) )
                return true;

            // Requires the same runtime type, so a derived instance never equals a plain ProjectM.
            return obj.GetType() == GetType() && Equals((ProjectM)obj);
        }


        /// <summary>
        /// The hash depends on mutable properties. Changing them while the project is a dictionary
        /// key or set member makes it unfindable.
        /// </summary>
        public override int GetHashCode ()
        {
            unchecked
            {
                var hashCode = DefaultEnvironmentId.GetHashCode();
                hashCode = (hashCode * 397) ^ DefaultTimeout;
                hashCode = (hashCode * 397) ^ DefaultVideoRecording.GetHashCode();
                hashCode = (hashCode * 397) ^ (Title != null ? Title.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Id.GetHashCode();
                hashCode = (hashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
                return hashCode;
            }
        }


        /// <summary>
        /// Static object.Equals handles nulls: two nulls are equal, and one null is not.
        /// </summary>
        public static bool operator == ( ProjectM left , ProjectM right )
        {
            return Equals ( left , right );
        }


        public static bool operator != ( ProjectM left , ProjectM right )
        {
            return !Equals ( left , right );
        }


        public Guid DefaultEnvironmentId { get; set; }
        public int DefaultTimeout { get; set; }
        [DefaultValue(VideoRecordingEnum.HighQuality)]
        public VideoRecordingEnum DefaultVideoRecording { get; set; }
    }
}
