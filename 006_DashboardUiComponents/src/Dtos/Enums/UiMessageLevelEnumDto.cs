using System.ComponentModel.DataAnnotations;

namespace Dashboard.UiComponents.Dtos.Enums
{
    public enum UiMessageLevelEnumDto
    {
        ///  <summary>
        /// 	The message is for Information purposes
        ///  </summary>
        Info = 0,

        ///  <summary>
        /// 	The message is a success notification.
        ///  </summary>
        Success = 1,

        ///  <summary>
        /// 	The message is a warning.
        ///  </summary>
        Warning = 2,

        ///  <summary>
        /// 	The message is an error or a failure.
        ///  </summary>
        Error = 3,

        /// <summary>
        /// This is implicitly 4, following Error = 3, and HideInProgress is 5. Inserting a member
        /// above changes both.
        /// </summary>
        ShowInProgress,

        HideInProgress
    }
}
