/*
 * Manages an order's notes and their file attachments, keeping three stores in step: the note
 * repository, the attachment repository and attachment files under an "orderId/noteId/fileName"
 * path in the file system manager. Local writes go through SaveNote and SaveAttachment, which
 * validate against limits read from remote config; SendNote saves locally, posts to the notes
 * service, then records the server ids it gets back. DownloadOrderNotes does the reverse
 * direction: it removes, updates and inserts local notes and attachment rows to match the server
 * list. Attachment bytes are fetched from the service on demand and cached as files, so later
 * reads hit the disk.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
    using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
    using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
    using Dormevel.Mobile.Core.BL.Auth.Contracts;
    using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
    using Dormevel.Mobile.Core.BL.Data.Models.OrderNotes;
    using Dormevel.Mobile.Core.DAL.Entities.OrderNotes;
    using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
    using Dormevel.Mobile.Core.Resources;
    using Dormevel.Mobile.Core.SL.Exceptions;
    using Dormevel.Mobile.Core.SL.Services.Contracts;
    using Dormevel.Mobile.Core.Utils;
    using Dormevel.Mobile.Core.Utils.Dialogs;
    using Dormevel.Mobile.Core.Utils.WebClient;
    using Newtonsoft.Json;

    /// <inheritdoc cref="IOrderNoteManager"/>
    public sealed class OrderNoteManager : BaseManager, IOrderNoteManager
    {
        #region Fields 

        /// <summary>
        /// Note rows; a note's Id of 0 means it has not been inserted yet, which SaveNote and
        /// SaveAttachment use to choose insert over update.
        /// </summary>
        private readonly IRepository<OrderNoteEntity> _noteRepository;

        /// <summary>
        /// Attachment rows, linked to their note by MessageId, which holds the local note Id rather
        /// than the server id.
        /// </summary>
        private readonly IRepository<AttachmentEntity> _attachmentRepository;

        /// <summary>
        /// Stores attachment bytes under relative paths built by GetFileNameWithSubfolder.
        /// </summary>
        private readonly IFileSystemManager _fileSystemManager;

        private readonly IOrderNotesService _service;

        private readonly IAuthenticationManager _authenticationManager;

        /// <summary>
        /// Source of the JSON order-notes config that drives the text and attachment limits.
        /// </summary>
        private readonly IRemoteConfigManager _remoteConfigManager;

        /// <summary>
        /// Not readonly and not set by the constructor, because Reachability fills it on first use.
        /// </summary>
        private IConnectionCheckUtil _reachability;

        #endregion 

        #region Constructor

        /// <summary>
        /// Inits order notes manager
        /// </summary>
        /// <param name="repository">Note entity repository instance</param>
        /// <param name="attachmentRepository">Note attachment repository instance</param>
        /// <param name="fileSystemManager">File system repository instance</param>
        /// <param name="service">Note service instance</param>
        /// <param name="authenticationManager">Authentication service</param>
        /// <param name="remoteConfigManager">Remote config repository</param>
        public OrderNoteManager(
            IRepository<OrderNoteEntity> repository,
            IRepository<AttachmentEntity> attachmentRepository, 
            IFileSystemManager fileSystemManager, 
            IOrderNotesService service, 
            IAuthenticationManager authenticationManager, 
            IRemoteConfigManager remoteConfigManager)
        {
            _noteRepository = repository;
            _attachmentRepository = attachmentRepository;
            _fileSystemManager = fileSystemManager;
            _service = service;
            _authenticationManager = authenticationManager;
            _remoteConfigManager = remoteConfigManager;
        }

        #endregion Constructor

        /// <summary>
        /// Identifies this manager to the base class.
        /// </summary>
        protected override string Caller => nameof(OrderNoteManager);

        /// <summary>
        /// Resolves the connection checker from the container on first access and caches it in
        /// _reachability, so later calls reuse the same instance.
        /// </summary>
        private IConnectionCheckUtil Reachability =>
            _reachability ?? (_reachability = App.IoCContainer.Resolve<IConnectionCheckUtil>());

        /// <summary>
        /// Gets note by id and order id
        /// </summary>
        /// <param name="id">Id of note to query</param>
        /// <param name="orderId">Id of an order note belongs to</param>
        /// <exception cref="ArgumentNullException">OrderId is null or empty</exception>
        /// <exception cref="ArgumentException">Id is equal to 0</exception>
        /// <exception cref="DormevelException">Note is not found or doesn't belongs to order</exception>
        /// <returns>Note viewmodel</returns>
        public OrderNoteViewModel GetNote(long id, string orderId)
        {
            // Both arguments are checked before the repository is touched, so a bad call never
            // reaches storage.
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            // Zero is the id of a note that was never inserted, so it cannot name a stored note.
            if (id == 0)
            {
                throw new ArgumentException(nameof(id));
            }

            var noteEntity = _noteRepository.Get(id);
            // The note must also belong to the given order, compared ignoring case, so asking for
            // note 7 under order "a1" matches a note stored with order "A1".
            if (noteEntity == null || !string.Equals(noteEntity.OrderId, orderId, StringComparison.OrdinalIgnoreCase))
            {
                throw new DormevelException("Note is not found or doesn't belong to order");
            }

            // Attachments are loaded before the view model is built, so the returned model carries
            // them.
            JoinAttachments(noteEntity);

            return new OrderNoteViewModel(noteEntity, this, _authenticationManager);
        }

        /// <summary>
        /// Gets order draft note. If doesn't exists new viewmodel will be returned
        /// </summary>
        /// <param name="orderId">Id of an order</param>
        /// <returns>Note viewmodel</returns>
        /// <exception cref="ArgumentNullException">orderId is null or empty</exception>
        public OrderNoteViewModel GetDraftOrNew(string orderId)
        {
            // Only one draft per order is read; if several exist, FirstOrDefault takes whichever
            // the repository yields first.
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            var note = _noteRepository.FirstOrDefault(n =>
                string.Equals(n.OrderId, orderId, StringComparison.OrdinalIgnoreCase)
                && n.NoteType == OrderNoteType.Draft);

            if (note != null)
            {
                JoinAttachments(note);
                return new OrderNoteViewModel(note, this, _authenticationManager);
            }

            // No stored draft: the unsaved view model has only the order id, so its Id stays 0 and
            // the first SaveNote or SaveAttachment inserts it.
            return new OrderNoteViewModel(orderId);
        }

        /// <summary>
        /// Gets notes of an order
        /// </summary>
        /// <param name="orderId">Id of an order</param>
        /// <returns>Notes of order</returns>
        /// <exception cref="ArgumentNullException">orderId is null or empty</exception>
        public List<OrderNoteViewModel> GetNotes(string orderId)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            // Newest saved note first; notes saved at the same moment fall back to the latest send
            // date.
            var entities = _noteRepository.Where(n => string.Equals(n.OrderId, orderId, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(n => n.NoteSavedDateUtc)
                .ThenByDescending(n => n.NoteSentDateUtc);

            // Unlike GetNote, attachments are not joined here, so these models are built from the
            // entity as stored.
            var viewmodels = entities.Select(e => new OrderNoteViewModel(e, this, _authenticationManager)).ToList();

            return viewmodels;
        }

        /// <summary>
        /// Saves note to local storage. A new note is inserted, an existing one is updated.
        /// Attachments should be added with call on SaveAttachment
        /// </summary>
        /// <param name="orderNoteViewModel">Representation of note over aplication viewpoint</param>
        /// <returns>Note id</returns>
        /// <exception cref="ArgumentNullException">model is null</exception>
        /// <exception cref="DormevelException">Note has neither text nor attachments, or note to update doesn't exist</exception>
        public long SaveNote(IOrderNoteViewModel orderNoteViewModel)
        {
            // ArgumentNullException is thrown before any other check.
            ThrowIfNull(orderNoteViewModel);

            // A note is empty only when it has no text and also no attachments; attachments alone
            // are enough to save.
            if (string.IsNullOrEmpty(orderNoteViewModel.Text) && (orderNoteViewModel.Attachments == null || orderNoteViewModel.Attachments.Length == 0))
            {
                throw new DormevelException("Can't save empty note");
            }

            var isNewNote = orderNoteViewModel.Id == 0;
            OrderNoteEntity note;

            if (isNewNote)
            {
                // The repository assigns the Id on Insert, which is why note.Id can be returned
                // below.
                note = MapToEntity(orderNoteViewModel);
                _noteRepository.Insert(note);
            }
            else
            {
                note = _noteRepository.Get(orderNoteViewModel.Id);
                if (note == null)
                {
                    throw new DormevelException("Note doesn't exist");
                }
                // Only text, the two flags and the save time are copied; NoteType and OrderId of
                // the stored note are kept.
                MapToEntity(note, orderNoteViewModel);
                _noteRepository.Update(note);
            }

            // Published after both the insert and the update path.
            EventHub.Publish(new OrderNoteSaved());

            return note.Id;
        }

        /// <summary>
        /// Saves file to local file storage. Also method saves attachment to database
        /// </summary>
        /// <param name="attachmentData">Stream represents file</param>
        /// <param name="filename">Name of the file</param>
        /// <param name="note">Message which this attachment's belongs to</param>
        public void SaveAttachment(Stream attachmentData, string filename, IOrderNoteViewModel note)
        {
            // Null streams and seekable streams of length 0 are rejected; a non-seekable stream
            // cannot report its length, so it passes here and is measured after copying.
            if (attachmentData == null || attachmentData.CanSeek && attachmentData.Length == 0)
            {
                // The method owns the stream: it is closed on this early exit and in the finally
                // block below.
                attachmentData?.Close();
                throw new ArgumentNullException(nameof(attachmentData));
            }

            try
            {
                var noteId = note.Id;
                var isNewNote = noteId == 0;
                // A note with Id 0 has no stored attachments yet, so the repository is not queried
                // for it.
                var attachments = isNewNote
                    ? Array.Empty<AttachmentEntity>()
                    : _attachmentRepository.Where(a => a.MessageId == noteId).ToArray();

                using var mstream = new MemoryStream();

                // Rewinds so the whole stream is copied even if the caller already read part of
                // it.
                if (attachmentData.CanSeek)
                {
                    attachmentData.Seek(0, SeekOrigin.Begin);
                }

                // Copying to memory gives a reliable length for validation and the bytes for the
                // file write.
                attachmentData.CopyTo(mstream);
                // Validation runs before any insert or file write, so a rejected attachment leaves
                // no new note, row or file behind.
                ValidateAttachments(attachments, mstream.Length, filename);

                if (isNewNote)
                {
                    // The note is inserted first to get an Id, because the file path and the
                    // attachment row both need it.
                    var newNote = MapToEntity(note);
                    _noteRepository.Insert(newNote);
                    noteId = newNote.Id;
                }

                WriteToFile(mstream, GetFileNameWithSubfolder(note.OrderId, noteId, filename));

                var newAttachment = new AttachmentEntity { MessageId = noteId, FileName = filename, Size = mstream.Length };
                _attachmentRepository.Insert(newAttachment);

                // The note is reloaded by id so both the new and existing cases update the stored
                // row with current view model values.
                var noteEntity = _noteRepository.Get(noteId);
                MapToEntity(noteEntity, note);
                // HasAttachments is set here rather than in MapToEntity, which never touches it.
                noteEntity.HasAttachments = true;

                _noteRepository.Update(noteEntity);
            }
            finally
            {
                attachmentData.Close();
            }
        }

        /// <summary>
        /// Removes attachment
        /// </summary>
        /// <param name="noteAttachment">Attachment view model</param>
        /// <exception cref="ArgumentNullException">Note attachment is null</exception>
        /// <exception cref="ArgumentException">Id of attachment or note id is equal 0</exception>
        /// <exception cref="InvalidOperationException">Note is not found or is not a draft</exception>
        public void RemoveAttachment(NoteAttachmentViewModel noteAttachment)
        {
            // The three argument checks run before the note is loaded, so a bad argument never
            // deletes anything.
            if (noteAttachment == null)
            {
                throw new ArgumentNullException(nameof(noteAttachment));
            }

            if (noteAttachment.Id == 0)
            {
                throw new ArgumentException(nameof(noteAttachment.Id));
            }

            if (noteAttachment.NoteId == 0)
            {
                throw new ArgumentException(nameof(noteAttachment.NoteId));
            }

            var noteEntity = _noteRepository.Get(noteAttachment.NoteId);
            if (noteEntity == null)
            {
                throw new InvalidOperationException("Note associated with this attachment is not found");
            }

            // Only drafts may lose attachments; a sent or downloaded note keeps them.
            if (noteEntity.NoteType != OrderNoteType.Draft)
            {
                throw new InvalidOperationException("Attachment could be removed only from draft note");
            }

            // The file is deleted before the row; the path is built from the stored note's OrderId
            // and Id, not from the view model.
            _fileSystemManager.Delete(GetFileNameWithSubfolder(noteEntity.OrderId, noteEntity.Id, noteAttachment.FileName));
            _attachmentRepository.Delete(noteAttachment.Id);
            // After the delete, counts what remains for this note to see whether it still has any
            // attachment.
            var hasAttachments = _attachmentRepository.Any(a => a.MessageId == noteAttachment.NoteId);
            // The note is written only when the flag changes, for example when its last attachment
            // is removed; that case also clears ContainsPaymentDocuments.
            if (noteEntity.HasAttachments != hasAttachments)
            {
                noteEntity.HasAttachments = hasAttachments;
                noteEntity.ContainsPaymentDocuments = false;
                _noteRepository.Update(noteEntity);
            }
        }

        /// <summary>
        /// Saves note and sends it with its attachments to backend
        /// </summary>
        /// <param name="orderNoteViewModel">View model of a note</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Task for awaits</returns>
        /// <exception cref="ArgumentNullException">View model is null</exception>
        /// <exception cref="DormevelException">If text of note is empty, shorter or longer than allowed</exception>
        public async Task SendNote(IOrderNoteViewModel orderNoteViewModel, CancellationToken cancellationToken)
        {
            ThrowIfNull(orderNoteViewModel);
            // Text must be present and within the configured length limits, which is stricter than
            // SaveNote, where attachments alone suffice.
            ValidateNote(orderNoteViewModel);

            // The note is stored locally before the network call, so it stays saved even if the
            // service call fails.
            var savedNoteId = SaveNote(orderNoteViewModel);
            var entity = _noteRepository.Get(savedNoteId);

            // This change is written by the Update inside ProcessSaveNoteResponse, which only runs
            // after the service call succeeds.
            entity.NoteType = OrderNoteType.User;

            // Notes with attachments get priority Good and text-only notes get Background.
            RequestPriority requestPriority =
                orderNoteViewModel.HasAttachments ? RequestPriority.Good : RequestPriority.Background;

            SaveOrderNoteNativeApiResponse saveNoteResponse = await _service
                .SaveNote(GetSaveRequest(orderNoteViewModel), requestPriority, cancellationToken)
                .ConfigureAwait(false);

            // Stores the server ids on the note and its attachments.
            ProcessSaveNoteResponse(saveNoteResponse, entity);

            EventHub.Publish(new OrderNoteSaved());
        }

        /// <summary>
        /// Gets configuration for order notes
        /// </summary>
        /// <returns>Order notes configuration</returns>
        public OrderNoteConfig GetConfig()
        {
            // The remote value is a JSON string; when it deserializes to null the built-in
            // defaults are used.
            string rowConfig = _remoteConfigManager.GetString(GlobalConstants.RemoteConfig.OrderNotesConfigKey);
            OrderNoteConfig config = JsonConvert.DeserializeObject<OrderNoteConfig>(rowConfig);
            // Read again on each validation, so a changed remote value takes effect without
            // restarting.
            return config ?? OrderNoteConfig.GetDefaultConfig();
        }

        /// <summary>
        /// Marks all order notes as viewed
        /// </summary>
        /// <param name="orderId">Id of an order</param>
        /// <exception cref="ArgumentNullException"> orderId is null or empty</exception>
        public void MarkAsViewed(string orderId)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            // Only unviewed notes are loaded, so already viewed ones are not rewritten.
            var notesToMark = _noteRepository
                .Where(n => string.Equals(n.OrderId, orderId, StringComparison.OrdinalIgnoreCase) && !n.IsViewed)
                .ToList();

            notesToMark.ForEach(nv => nv.IsViewed = true);
            // All changes are saved in one batch update; an order with no unviewed notes passes an
            // empty list.
            _noteRepository.Update(notesToMark);
        }

        /// <summary>
        /// Builds a new, not yet inserted entity. It is marked viewed and stamped with the current
        /// UTC time, and its Id is left for the repository Insert to assign.
        /// </summary>
        private static OrderNoteEntity MapToEntity(IOrderNoteViewModel viewModel)
        {
            return new OrderNoteEntity
            {
                IsViewed = true,
                NoteSavedDateUtc = DateTime.UtcNow,
                NoteType = viewModel.NoteType,
                OrderId = viewModel.OrderId,
                Text = viewModel.Text,
                ContainsPaymentDocuments = viewModel.ContainsPaymentDocuments,
                RequiresFurtherAssistance = viewModel.RequiresFurtherAssistance
            };
        }

        /// <summary>
        /// Refreshes an existing entity from the view model. It copies only the text and the two
        /// flags and updates the save time, leaving type, order and attachment state alone.
        /// </summary>
        private static void MapToEntity(
            IOrderNoteEntity entity,
            IOrderNoteViewModel viewModel)
        {
            entity.Text = viewModel.Text;
            entity.ContainsPaymentDocuments = viewModel.ContainsPaymentDocuments;
            entity.RequiresFurtherAssistance = viewModel.RequiresFurtherAssistance;
            entity.NoteSavedDateUtc = DateTime.UtcNow;
        }

        private static void ThrowIfNull(IOrderNoteViewModel orderNoteViewModel)
        {
            if (orderNoteViewModel == null)
            {
                throw new ArgumentNullException(nameof(orderNoteViewModel));
            }
        }

        private void JoinAttachments(OrderNoteEntity entity)
        {
            // Replaces the entity's attachment array with every row whose MessageId equals the
            // note's local Id.
            entity.Attachments = _attachmentRepository.Where(a => a.MessageId == entity.Id).ToArray();
        }

        /// <summary>
        /// With no existing attachments only the new file's size is checked. Otherwise it checks
        /// for a duplicate name, the current count and the combined size. For example, with files
        /// of 3 MB and 4 MB already stored, a new 5 MB file is checked as 12 MB total.
        /// </summary>
        private void ValidateAttachments(AttachmentEntity[] attachments, long newDataSize, string newFileName)
        {
            var limitation = GetConfig();
            if (attachments == null || attachments.Length == 0)
            {
                CheckAttachmentSize(newDataSize, limitation);
                return;
            }

            // The name and count checks run before the size check, so a duplicate name is reported
            // even when the size would also be too large.
            CheckAttachmentName(attachments, newFileName);
            CheckAttachmentCount(attachments.Length, limitation);
            var summarySize = attachments.Sum(s => s.Size) + newDataSize;
            CheckAttachmentSize(summarySize, limitation);
        }

        private static void CheckAttachmentName(AttachmentEntity[] attachments, string newFileName)
        {
            // Names are compared ignoring case, so "Scan.pdf" blocks a second "scan.pdf" on the
            // same note.
            if (attachments.Any(a => string.Equals(a.FileName, newFileName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new DormevelException(AppStrings.OrderNotes_Add_AttachmentsFileExists);
            }
        }

        private static void CheckAttachmentSize(long size, OrderNoteConfig config)
        {
            // The message shows the limit in megabytes by dividing the byte limit twice by 1024;
            // 10485760 bytes is shown as 10.
            if (size > config.MaxSizeOfAttacmentsBytes)
            {
                throw new DormevelException(
                    string.Format(AppStrings.OrderNotes_Add_AttachmentsSizeLimitationReached,
                        config.MaxSizeOfAttacmentsBytes / 1024 / 1024));
            }
        }

        private static void CheckAttachmentCount(int count, OrderNoteConfig config)
        {
            // Uses the count of files already attached, before the new one; with a limit of 5, the
            // check throws when 5 files are already stored.
            if (count == config.MaxFilesCount)
            {
                throw new DormevelException(
                    string.Format(AppStrings.OrderNotes_Add_AttachmentsLimitationReached, config.MaxFilesCount));
            }
        }

        private void ValidateNote(IOrderNoteViewModel orderNoteViewModel)
        {
            // Null or empty text fails first, with its own message, before the config is read.
            if (string.IsNullOrEmpty(orderNoteViewModel.Text))
            {
                throw new DormevelException(AppStrings.OrderNotes_Add_TextEmptyAlert);
            }

            var config = GetConfig();
            var length = orderNoteViewModel.Text.Length;

            // Both limits are inclusive: with a minimum of 3 and a maximum of 500, lengths 3
            // through 500 pass.
            if (length < config.MinTextLength)
            {
                throw new DormevelException($"Minimum text length is {config.MinTextLength}");
            }

            if (length > config.MaxTextLength)
            {
                throw new DormevelException($"Maximum text length is {config.MaxTextLength}");
            }
        }

        private SaveOrderNoteNativeApiRequest GetSaveRequest(IOrderNoteViewModel note)
        {
            // Each attachment is read back from local storage using the view model's order id,
            // note id and file name, then sent Base64 encoded.
            var attachments = new SaveNoteAttachmentNativeApiModel[note.Attachments.Length];
            for (int i = 0; i < note.Attachments.Length; i++)
            {
                // The false argument is passed unchanged to the file system manager for every
                // attachment read.
                byte[] attachBytes = _fileSystemManager.Get(GetFileNameWithSubfolder(note.OrderId, note.Id, note.Attachments[i].FileName), false);
                attachments[i].Content = Convert.ToBase64String(attachBytes);
                attachments[i].FileName = note.Attachments[i].FileName;
            }

            return new SaveOrderNoteNativeApiRequest
            {
                OrderId = note.OrderId,
                Text = note.Text,
                ContainsPaymentDocs = note.ContainsPaymentDocuments,
                IsReplyRequired = note.RequiresFurtherAssistance,
                Attachments = attachments
            };
        }

        private void ProcessSaveNoteResponse(SaveOrderNoteNativeApiResponse saveNoteResponse, OrderNoteEntity noteEntity)
        {
            // The server's note id becomes ExternalId, which DownloadOrderNotes later uses to tell
            // synced notes from local-only ones.
            noteEntity.ExternalId = saveNoteResponse.NoteId;
            noteEntity.NoteSentDateUtc = DateTime.UtcNow;

            _noteRepository.Update(noteEntity);

            // Rows are loaded by the local note Id, because MessageId always holds the local id.
            AttachmentEntity[] localAttachments = _attachmentRepository.Where(a => a.MessageId == noteEntity.Id).ToArray();

            // Local and server attachments are matched on file name with case-sensitive equality;
            // local rows with no match keep their current ExternalId. The join is lazy, so the ids
            // are assigned while Update enumerates it.
            IEnumerable<AttachmentEntity> updatedAttachments = localAttachments
                .Join(
                    saveNoteResponse.Attachments,
                    local => local.FileName,
                    remote => remote.FileName,
                    (local, remote) => new { local, remote })
                .Select(a =>
                {
                    a.local.ExternalId = a.remote.Id;
                    return a.local;
                });

            _attachmentRepository.Update(updatedAttachments);
        }

        private void WriteToFile(MemoryStream attachmentData, string filename)
        {
            // An existing file at the same path is deleted first, so the saved content is exactly
            // the new bytes.
            if (_fileSystemManager.IsFileExists(filename))
            {
                _fileSystemManager.Delete(filename);
            }

            // ToArray copies the whole buffer regardless of the stream position.
            _fileSystemManager.SaveFile(filename, attachmentData.ToArray());
        }

        private static string GetFileNameWithSubfolder(string orderId, long noteId, string filename)
        {
            // Rejects names that are empty, rooted, that contain any directory part
            // (Path.GetFileName differs from the input), or that are "." or "..". This keeps every
            // file inside its order and note folder: "../x" gives "x" from GetFileName, so it is
            // rejected.
            if (string.IsNullOrEmpty(filename)
                || Path.IsPathRooted(filename)
                || !string.Equals(Path.GetFileName(filename), filename, StringComparison.Ordinal)
                || filename == "."
                || filename == "..")
            {
                throw new ArgumentException("Attachment file name must not contain a path", nameof(filename));
            }

            // For order "A1", note 5 and "scan.pdf", this gives "A1/5/scan.pdf" using the
            // platform's separator.
            return Path.Combine(orderId, noteId.ToString(), filename);
        }

        public async Task DownloadOrderNotes(string orderId)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            // Fetches the server's notes for the order at Background priority.
            OrderNotesNativeApiResponse responseDto = await _service.GetNotes(orderId, RequestPriority.Background).ConfigureAwait(false);

            // An empty or missing server list returns early and leaves all local notes as they
            // are.
            if (responseDto.Notes == null || responseDto.Notes.Length == 0)
            {
                return;
            }

            // Only notes with an ExternalId take part, so local drafts and notes never sent are
            // untouched by the sync; order ids are matched with case-sensitive equality here.
            IEnumerable<OrderNoteEntity> localOrderNotes = _noteRepository
                .Where(n => string.Equals(n.OrderId, orderId) && n.ExternalId != null);

            // Local synced notes are reconciled with the server list by string keys; the returned
            // notes have their attachment rows and files cleaned up next.
            OrderNoteEntity[] removedNotes = this.RemoveLocalIfNeeded<string, OrderNoteEntity, NoteNativeApiModel>(responseDto.Notes, localOrderNotes, _noteRepository);
            RemoveAttachmentsForNotes(removedNotes);

            // Filled by FromNoteDtoToEntity for each updated note: the note's current local
            // attachment rows and the server's attachment list, tagged with the local note id.
            var localAttachs = new List<AttachmentEntity>();
            var remoteAttachs = new List<ProtoAttachmentApiModel>();
            this.UpdateLocal<string, OrderNoteEntity, NoteNativeApiModel>(
                responseDto.Notes,
                localOrderNotes,
                _noteRepository,
                (nDto, ent) => FromNoteDtoToEntity(nDto, ent, localAttachs, remoteAttachs));

            // Runs after the note update, because only then are both lists complete.
            UpdateAttachments(localAttachs, remoteAttachs);

            // Server notes that are new locally have no local Id yet, so their attachments are
            // collected keyed by the server note id.
            var protoAttachs = new List<ProtoAttachment>();
            OrderNoteEntity[] insertedNotes = this.InsertNew<string, OrderNoteEntity, NoteNativeApiModel>(
                responseDto.Notes,
                localOrderNotes,
                _noteRepository,
                 aDto => GetNoteEntityFromDto(aDto, orderId, protoAttachs));

            // Must follow the insert, because the inserted notes carry the local Ids that the
            // attachment rows need.
            InsertAttachmentsForNotes(insertedNotes, protoAttachs);
        }

        public async Task<string> GetAttachment(string orderId, NoteAttachmentViewModel noteAttachment, CancellationToken token)
        {
            // Arguments are validated before any path is built.
            CheckAttachmentArguments(orderId, noteAttachment);

            string attachmentFileName = GetFileNameWithSubfolder(orderId, noteAttachment.NoteId, noteAttachment.FileName);

            // Returns the full path even when the file is missing, after downloading it.
            string filepath = _fileSystemManager.GetFullPath(attachmentFileName);
            if (_fileSystemManager.IsFileExists(attachmentFileName))
            {
                return filepath;
            }

            // Writes the file at the same relative path as long as the stored attachment row has
            // the same note id and file name as the view model.
            await DownloadAttachmentContent(orderId, noteAttachment.Id, token).ConfigureAwait(false);
            return filepath;
        }

        public async Task<byte[]> GetAttachmentContent(string orderId, NoteAttachmentViewModel noteAttachment, CancellationToken token)
        {
            CheckAttachmentArguments(orderId, noteAttachment);

            string filepath = GetFileNameWithSubfolder(orderId, noteAttachment.NoteId, noteAttachment.FileName);
            // A cached file is read from disk; otherwise it is downloaded once, stored, then read
            // back.
            if (_fileSystemManager.IsFileExists(filepath))
            {
                return _fileSystemManager.Get(filepath, false);
            }

            await DownloadAttachmentContent(orderId, noteAttachment.Id, token).ConfigureAwait(false);
            return _fileSystemManager.Get(filepath, false);
        }

        public bool IsAttachmentContentLoaded(string orderId, long noteId, string fileName)
        {
            // Only checks the disk cache; no network or repository access is made.
            string filepath = GetFileNameWithSubfolder(orderId, noteId, fileName);
            return _fileSystemManager.IsFileExists(filepath);
        }

        private static OrderNoteEntity GetNoteEntityFromDto(
            NoteNativeApiModel dto,
            string orderId,
            List<ProtoAttachment> protoAttachments)
        {
            // A null or empty attachment list from the server both count as no attachments.
            var hasAttachments = dto.Attachments != null && dto.Attachments.Any();
            if (hasAttachments)
            {
                // Keys each attachment by the server note id, because the local note Id is not
                // known until the note is inserted.
                protoAttachments.AddRange(dto.Attachments.Select(pa => new ProtoAttachment { ExteranlMessageId = dto.Id, ExternalId = pa.Id, FileName = pa.FileName }));
            }

            // IsViewed is not set, so a newly downloaded note keeps the entity's default for that
            // flag.
            var noteEntity = new OrderNoteEntity
            {
                OrderId = orderId,
                ExternalId = dto.Id,
                NoteType = dto.IsOwner ? OrderNoteType.User : OrderNoteType.Agent,
                Text = dto.Text,
                NoteSavedDateUtc = dto.DatePosted,
                HasAttachments = hasAttachments
            };

            return noteEntity;
        }

        private OrderNoteEntity FromNoteDtoToEntity(
            NoteNativeApiModel dto,
            OrderNoteEntity entity,
            List<AttachmentEntity> localAttachs,
            List<ProtoAttachmentApiModel> remoteAttachs)
        {
            var hasAttachments = dto.Attachments != null && dto.Attachments.Any();
            if (hasAttachments)
            {
                // Tags each server attachment with the local note Id so UpdateAttachments can
                // insert rows for the right note.
                remoteAttachs.AddRange(dto.Attachments.Select(dtoA =>
                    new ProtoAttachmentApiModel { Id = dtoA.Id, FileName = dtoA.FileName, LocalNoteId = entity.Id }));
            }

            // Local rows are gathered for every updated note, even when the server lists no
            // attachments, so stale rows can be removed.
            localAttachs.AddRange(_attachmentRepository.Where(la => la.MessageId == entity.Id));
            // Text, date and attachment flag are overwritten from the server; NoteType and
            // ExternalId are kept.
            entity.HasAttachments = hasAttachments;
            entity.NoteSavedDateUtc = dto.DatePosted;
            entity.Text = dto.Text;

            return entity;
        }

        private void RemoveAttachmentsForNotes(OrderNoteEntity[] removedNotes)
        {
            // Returns at once when nothing was removed, so the repository is not queried.
            if (removedNotes == null || removedNotes.Length == 0)
            {
                return;
            }

            var attachmentsToRemove = new List<AttachmentEntity>();

            foreach (OrderNoteEntity remNote in removedNotes)
            {
                attachmentsToRemove.AddRange(_attachmentRepository.Where(a => a.MessageId == remNote.Id));
            }

            if (!attachmentsToRemove.Any())
            {
                return;
            }

            // The join pairs each attachment with its note's OrderId, which the file path needs.
            var joinedAttachments = attachmentsToRemove.Join(
                removedNotes,
                a => a.MessageId,
                n => n.Id,
                (a, n) => new { Attachment = a, n.OrderId });

            // Rows are deleted before the files; the in-memory list still feeds the join below.
            _attachmentRepository.Delete(attachmentsToRemove);

            foreach (var joinedA in joinedAttachments)
            {
                // Builds the same path SaveAttachment and DownloadAttachmentContent write to, so
                // the cached file is removed.
                var attachmentPartialPath = GetFileNameWithSubfolder(joinedA.OrderId, joinedA.Attachment.MessageId, joinedA.Attachment.FileName);
                _fileSystemManager.Delete(attachmentPartialPath);
            }
        }

        private void InsertAttachmentsForNotes(
            OrderNoteEntity[] insertedNotes,
            List<ProtoAttachment> protoAttachments)
        {
            // Returns when there is nothing to link, so no empty insert is made.
            if (protoAttachments.Count == 0 || insertedNotes == null || insertedNotes.Length == 0)
            {
                return;
            }

            // Matches each collected attachment to its inserted note by server id, which turns the
            // server note id into the local MessageId.
            var attachments = protoAttachments.Join(
                insertedNotes,
                pa => pa.ExteranlMessageId,
                insNote => insNote.ExternalId,
                (pa, insNote) => new AttachmentEntity
                {
                    ExternalId = pa.ExternalId,
                    FileName = pa.FileName,
                    MessageId = insNote.Id
                }).ToArray();

            _attachmentRepository.Insert(attachments);
        }

        private void UpdateAttachments(
            List<AttachmentEntity> localAttachs,
            List<ProtoAttachmentApiModel> remoteAttachs)
        {
            // Deletes local attachment rows missing from the server list, then inserts server
            // attachments missing locally, both matched on string keys.
            this.RemoveLocalIfNeeded<string, AttachmentEntity, ProtoAttachmentApiModel>(remoteAttachs, localAttachs, _attachmentRepository);
            this.InsertNew<string, AttachmentEntity, ProtoAttachmentApiModel>(remoteAttachs, localAttachs, _attachmentRepository, MapAttach);
        }

        /// <summary>
        /// Size is not set, since the server list gives only id and file name; the local note id
        /// comes from the tag set in FromNoteDtoToEntity.
        /// </summary>
        private static AttachmentEntity MapAttach(ProtoAttachmentApiModel dto)
            => new AttachmentEntity
            {
                ExternalId = dto.Id,
                FileName = dto.FileName,
                MessageId = dto.LocalNoteId
            };

        private static void CheckAttachmentArguments(string orderId, NoteAttachmentViewModel noteAttachment)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            // An attachment with Id 0 or no file name is rejected with ArgumentNullException, like
            // a null one.
            if (noteAttachment == null || noteAttachment.Id == 0 || string.IsNullOrEmpty(noteAttachment.FileName))
            {
                throw new ArgumentNullException(nameof(noteAttachment));
            }
        }

        private async Task DownloadAttachmentContent(string orderId, long attachId, CancellationToken token)
        {
            // Only attachments with a server id can be downloaded; a missing row and an empty
            // ExternalId both throw the same exception.
            AttachmentEntity attchEnt = _attachmentRepository.Get(attachId);

            if (string.IsNullOrEmpty(attchEnt?.ExternalId))
            {
                throw new ArgumentException(nameof(attchEnt.ExternalId));
            }

            // Cancellation is checked before the reachability check, so a call that is already
            // cancelled makes no network request.
            token.ThrowIfCancellationRequested();

            // Runs without showing a loader; an unreachable API throws NetworkException before the
            // download is tried.
            var isApiReachable = await Reachability.CheckIsApiReachable(LoaderOption.WithoutLoader)
                .ConfigureAwait(false);
            if (!isApiReachable)
            {
                throw new NetworkException(AppStrings.Error_App_Api_IsNotReachable);
            }

            byte[] attachment =
                await _service.GetAttachment(orderId, attchEnt.ExternalId, RequestPriority.Background, token)
                    .ConfigureAwait(false);

            // An empty or null body is an error, so no zero-length file is ever cached.
            if (attachment == null || attachment.Length == 0)
            {
                throw new OrderNoteAttachmentEmptyException(AppStrings.OrderNote_EmptyNoteError);
            }
            // Checked again after the download, so a call cancelled during it writes no file.
            token.ThrowIfCancellationRequested();

            // Stored under the attachment row's own MessageId, the local note id, which is where
            // GetAttachment and GetAttachmentContent look.
            _fileSystemManager.SaveFile(
                GetFileNameWithSubfolder(orderId, attchEnt.MessageId, attchEnt.FileName),
                attachment);
        }
    }
}
