/*
 * Turns a stored order note entity, or a new draft, into display data. That data is a title by
 * note type, a localized date, a background that depends on whether the note was viewed,
 * attachment items, avatar initials and a flag for whether the text needs decoding. Setting
 * NoteType always recomputes Title. In the constructors and sample builders, NoteType must be set
 * before the steps that depend on it, such as marking attachments removable and setting up the
 * avatar.
 */
using System;
using System.Linq;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.OrderNotes;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes
{
    public sealed class OrderNoteViewModel : IOrderNoteViewModel
    {
        private OrderNoteType _noteType;

        public long Id { get; private set; }
        public string OrderId { get; private set; }

        /// <summary>
        /// The setter refreshes Title on every assignment, including assignments inside object
        /// initializers.
        /// </summary>
        public OrderNoteType NoteType
        {
            get => _noteType;
            set
            {
                _noteType = value;
                SetTypeRelatedProperties();
            }
        }

        public string Title { get; private set; }
        public string Date { get; private set; }
        public string Text { get; set; }

        public bool IsViewed { get; private set; }

        public string AvatarText { get; private set; }
        public bool ShowDormevelAvatar => NoteType == OrderNoteType.Agent;

        public string ItemBackgroundColor { get; private set; }

        public bool HasAttachments { get; private set; }
        public NoteAttachmentViewModel[] Attachments { get; set; }

        public bool RequiresFurtherAssistance { get; set; }
        public bool ContainsPaymentDocuments { get; set; }

        public bool NeedDecoding { get; private set; }

        public OrderNoteViewModel(string orderId)
        {
            OrderId = orderId;
            NoteType = OrderNoteType.Draft;
            Attachments = Array.Empty<NoteAttachmentViewModel>();
            ItemBackgroundColor = GlobalConstants.Color.White;

            // A new draft has no text yet and is always marked as needing decoding.
            NeedDecoding = true;
        }

        public OrderNoteViewModel(IOrderNoteEntity entity,
            IOrderNoteManager orderNoteManager,
            IAuthenticationManager authenticationManager)
        {
            // With a null entity every property keeps its default, and Attachments stays null,
            // unlike in the draft constructor.
            if (entity == null)
            {
                return;
            }

            Id = entity.Id;
            OrderId = entity.OrderId;
            NoteType = entity.NoteType;
            // The stored UTC time is converted to local time before formatting.
            Date = entity.NoteSavedDateUtc.ToLocalTime().LocalizedDateTime();
            Text = entity.Text;
            IsViewed = entity.IsViewed;
            ItemBackgroundColor = IsViewed ? "#E9E9E9" : GlobalConstants.Color.White;
            RequiresFurtherAssistance = entity.RequiresFurtherAssistance;
            ContainsPaymentDocuments = entity.ContainsPaymentDocuments;
            HasAttachments = entity.HasAttachments;
            // If the entity has no attachment list, Attachments stays null rather than empty.
            if (entity.Attachments != null)
            {
                // NoteType is already set above, so only the attachments of a draft are created as
                // removable.
                Attachments = entity.Attachments.Select(a => new NoteAttachmentViewModel(OrderId, a, orderNoteManager) { Removable = NoteType == OrderNoteType.Draft })
                    .ToArray();
            }

            // True when the text holds a '<' or '#': "See <b>this</b>" gives true and "Thanks"
            // gives false; empty or null text gives false.
            NeedDecoding = !string.IsNullOrEmpty(Text) &&
                           (Text.Contains("<") ||
                            Text.Contains("#"));

            // Runs last because it reads NoteType.
            SetupAvatar(authenticationManager);
        }

        private void SetupAvatar(IAuthenticationManager authenticationManager)
        {
            // Initials are shown only for the traveller's own notes; agent notes use
            // ShowDormevelAvatar instead.
            if (NoteType == OrderNoteType.User || NoteType == OrderNoteType.Draft)
            {
                AvatarText = authenticationManager.User?.UserProfile?.UserInfo?.InitialsNoDot ?? string.Empty;
            }
        }

        /// <summary>
        /// Used only by the sample builders below, which fill every value through an object
        /// initializer.
        /// </summary>
        private OrderNoteViewModel()
        {
        }

        #region Internal static methods

        internal static OrderNoteViewModel GetAgentSample()
        {
            // Gets a negative id, a date two months back and a fixed grey background; the Agent
            // type means no initials are set.
            return new OrderNoteViewModel()
            {
                Id = -1,
                NoteType = OrderNoteType.Agent,
                Date = DateTime.Now.AddMonths(-2).LocalizedDateTime(),
                Text = AppStrings.OrderNote_AgentSampleText,
                IsViewed = true,
                ItemBackgroundColor = "#F0F0F0"
            };
        }

        internal static OrderNoteViewModel GetUserSample()
        {
            var sample = new OrderNoteViewModel()
            {
                Id = -2,
                NoteType = OrderNoteType.User,
                Date = DateTime.Now.AddMonths(-2).LocalizedDateTime(),
                Text = AppStrings.OrderNote_UserSampleText,
                IsViewed = true,
                ItemBackgroundColor = "#F0F0F0"
            };
            // SetupAvatar is called after the initializer because it needs NoteType to be User
            // already.
            sample.SetupAvatar(App.IoCContainer.Resolve<IAuthenticationManager>());
            return sample;
        }

        #endregion

        #region Private methods

        private void SetTypeRelatedProperties()
        {
            // Any type other than Agent, User or Draft gets an empty title.
            Title = _noteType switch
            {
                OrderNoteType.Agent => AppStrings.OrderNote_NoteTitleAgent,
                OrderNoteType.User => AppStrings.OrderNote_NoteTitleUser,
                OrderNoteType.Draft => AppStrings.OrderNote_NoteTitleDraft,
                _ => string.Empty
            };
        }

        #endregion
    }
}
