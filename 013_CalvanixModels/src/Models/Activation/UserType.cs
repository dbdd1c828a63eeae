namespace Calvanix.Models.Models.Activation
{
    public enum UserType
    {
        /// <summary>
        /// First member, so a new LeapUserInfo is Local unless set.
        /// </summary>
        Local,
        Domain
    }
}
