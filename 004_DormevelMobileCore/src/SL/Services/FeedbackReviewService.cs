/*
 * Uploads survey statistics and survey photos and downloads stored statistics, mapping between the
 * app's view models and the server's survey models on each trip. Outgoing models are stripped
 * before posting: answers lose their Answer text, stats lose their photos, and photos lose IDs or
 * image data depending on the action. After a successful post, the server's returned models are
 * paired by position with the caller's view models to copy back ExternalID values. Known HTTP
 * failures become Dormevel exceptions; other non-OK statuses go to ProccessUnexpectedErrors, after
 * which the methods return whatever they collected, often an empty array.
 */
namespace Dormevel.Mobile.Core.SL.Services
{

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;
    using BRIRIBEX.Web.Models.SurveyModels;
    using Exceptions;
    using Exceptions.Auth;
    using Resources;
    using Utils.Logger.Contracts;
    using Utils.WebClient;
    using Utils.WebClient.Contracts;
    using Utils.WebClient.Responses;
    using BL.Auth.Contracts;
    using Utils.Serialization.Enums;
    using Contracts;
    using AL.ViewModels.Entities.AirlineReview;
    using AL.ViewModels.Entities.AirlineReview.Mappers;

    public sealed class FeedbackReviewService : BaseService, IFeedbackReviewService
    {
        #region Ctor

        public FeedbackReviewService(
            IRestClient restClient,
            IAuthenticationManager authManager,
            ILogger logger)
            : base(restClient, authManager, logger)
        {
            this.Caller = "FeedbackReviewService";
        }

        #endregion

        #region IFeedbackReviewService

        public async Task<SurveyStatViewModel[]> SendFeedback(
            IEnumerable<SurveyStatViewModel> statModels,
            RequestPriority priority,
            ActionEnum actionCode)
        {
            var result = new List<SurveyStatViewModel>();

            // Validation happens before any mapping or request, so an unsupported code such as
            // Delete costs no network call.
            if (actionCode != ActionEnum.Insert && actionCode != ActionEnum.Put)
            {
                throw new NotSupportedException($"Only {ActionEnum.Insert} and {ActionEnum.Put} are supported.");
            }

            var actionUrl = String.Format(GlobalConstants.Api.SurveyStatsPost, actionCode);
            // The chain is deferred: mapping, answer clearing and photo removal run only when the
            // sequence is enumerated, and each enumeration maps fresh SurveyStatModel instances
            // from statModels.
            IEnumerable<SurveyStatModel> statsToPost = statModels
                .Select(f => SurveyStatViewModelMapper.Map(new SurveyStatModel(), f))
                .Select(d =>
                {
                    ResetAnswerModel(d.SurveyStatAnswers);
                    d.Photos = null; // do not include the photos in the survey stat.
                    return d;
                });
            // For Put, answer ExternalIDs are also cleared, on top of the preparation shared with
            // Insert.
            if (actionCode == ActionEnum.Put)
            {
                statsToPost = statsToPost.Select(d =>
                {
                    ResetExternalId(d.SurveyStatAnswers);
                    return d;
                });
            }
            var postResult = 
                await this.PostAsync<IEnumerable<SurveyStatModel>>(actionUrl, priority, statsToPost).ConfigureAwait(false);
            if (null != postResult)
            {
                if (postResult.StatusCode == HttpStatusCode.OK)
                {
                    // Zip pairs by position and stops at the shorter sequence, so if the server
                    // returns 2 models for 3 inputs only the first 2 get an ExternalId and appear
                    // in the result; the pairing assumes the server's list follows the input
                    // order.
                    IEnumerable<(SurveyStatViewModel Local, SurveyStatModel Server)> zippedStats =
                        statModels.Zip(postResult.Value, (l, s) => (Local: l, Server: s));
                    foreach (var pair in zippedStats)
                    {
                        // The caller's own view model objects are updated in place and returned,
                        // not copies.
                        pair.Local.ExternalId = pair.Server.ExternalID;
                        result.Add(pair.Local);
                    }
                    this.Logger.Info($"{nameof(AirlineReviewService)}.{nameof(this.SendFeedback)}()", 
                        $"Received {result.Count} Survey Models");
                }
                else
                {
                    // These three statuses throw; anything else goes to ProccessUnexpectedErrors
                    // and the method then returns the still-empty result.
                    switch (postResult.StatusCode)
                    {
                        case HttpStatusCode.BadRequest:
                            throw new DormevelBadRequestException(AppStrings.Error_ReviewFeedback_SurveyStatsIsEmpty);
                        case HttpStatusCode.Unauthorized:
                            throw new DormevelNotAuthorizedException(AppStrings.Error_User_NotAuthorized);
                        case HttpStatusCode.MethodNotAllowed:
                            throw new DormevelException(AppStrings.Error_ReviewFeedback_UnsupportedActionCode);
                    }
                    this.ProccessUnexpectedErrors(postResult.Error);
                }
            }
            return result.ToArray();
        }

        public async Task<SurveyPhotoViewModel[]> SendPhotos(
            IEnumerable<SurveyPhotoViewModel> photos,
            RequestPriority priority, ActionEnum actionCode)
        {
            if (null == photos)
            {
                throw new ArgumentNullException(nameof(photos));
            }
            var caller = $"{nameof(FeedbackReviewService)}.{nameof(this.SendPhotos)}()";
            // photos.Count() enumerates the input once just for this log line.
            this.Logger.Debug(
                $"{caller} photos: {photos.Count()}, {priority}, {actionCode})",
                $"Started");
            List<SurveyPhotoViewModel> result = new List<SurveyPhotoViewModel>();
            // Lazily maps each view model to a new SurveyPhotoModel; the switch below decides
            // which fields survive for the chosen action.
            var surveyPhotos = photos.Select(p => SurveyPhotoViewModelMapper.Map(p, new SurveyPhotoModel()));
            IEnumerable<SurveyPhotoModel> postedPhotos = null;

            var url = String.Format(GlobalConstants.Api.SurveyPhotos, actionCode);
            Action<IEnumerable<SurveyPhotoModel>> postProccessing = null;

            switch (actionCode)
            {
                // Insert sends new photos, so ExternalID is cleared and the server-assigned IDs
                // are copied back afterwards through postProccessing.
                case ActionEnum.Insert:
                    postedPhotos = surveyPhotos
                        .Select(d =>
                        {
                            d.ExternalID = null;
                            return d;
                        })
                        .ToArray();


                    // Only Insert sets this callback, so Edit and Delete return an empty array
                    // even when the server replies OK.
                    postProccessing = (serverPhotos) =>
                    {
                        IEnumerable<(SurveyPhotoViewModel Local, SurveyPhotoModel Server)> zippedStats =
                           photos.Zip(serverPhotos, (l, s) => (Local: l, Server: s));
                        foreach (var pair in zippedStats)
                        {
                            pair.Local.ExternalId = pair.Server.ExternalID;
                            result.Add(pair.Local);
                        }
                    };
                    break;

                // Edit posts each model with Photo set to null, so no image data goes in the
                // request.
                case ActionEnum.Edit:
                    postedPhotos = surveyPhotos
                        .Select(d =>
                        {
                            d.Photo = null;
                            return d;
                        })
                        .ToArray();
                    break;
                case ActionEnum.Delete:
                    // Delete posts bare models that carry only the ExternalID; unlike the other
                    // cases, this sequence has no ToArray and stays deferred.
                    postedPhotos = surveyPhotos
                        .Select(d => new SurveyPhotoModel { ExternalID = d.ExternalID });
                    break;

                default:
                    // Any other code, such as Put, is rejected before a request is sent.
                    throw new NotSupportedException($"Code {actionCode} is not supported.");
            }

            var postResult =
                await PostAsync<IEnumerable<SurveyPhotoModel>>(
                    url,
                    priority,
                    postedPhotos).ConfigureAwait(false);
            if (null != postResult)
            {
                if (postResult.StatusCode == HttpStatusCode.OK)
                {
                    postProccessing?.Invoke(postResult.Value);

                    this.Logger.Debug(caller, $"Received {result.Count} Survey Photo Models");
                }
                else
                {
                    // Non-OK statuses get no specific handling here; after
                    // ProccessUnexpectedErrors the empty result is returned.
                    this.ProccessUnexpectedErrors(postResult.Error);
                }
            }
            return result.ToArray();
        }
        /// <summary>
        /// Downloads the stored stats for surveyId and maps each server model to a new view model.
        /// </summary>
        public async Task<SurveyStatViewModel[]> DownLoadFeedbacks(string surveyId, RequestPriority priority, bool includePhotos = false)
        {
            this.Logger.Debug($"{nameof(AirlineReviewService)}.{nameof(this.DownLoadFeedbacks)}({surveyId})", "Started");

            List<SurveyStatViewModel> result = new List<SurveyStatViewModel>();
            // includePhotos is overwritten here, so the URL always ends in /False/False whatever
            // the caller passes.
            includePhotos = false;
            ResultResponse<IEnumerable<SurveyStatModel>> posted = await base.GetAsync<IEnumerable<SurveyStatModel>>(
                $"{GlobalConstants.Api.SurveyStatsGet}{surveyId}/{false}/{includePhotos}", priority).ConfigureAwait(false);
            // A null response or an unmatched non-OK status yields an empty array rather than
            // null.
            if (null != posted)
            {
                if (posted.StatusCode == HttpStatusCode.OK)
                {
                    result.AddRange(posted.Value
                        .Select(r => SurveyStatViewModelMapper.Map(new SurveyStatViewModel(), r)));

                    this.Logger.Info($"{nameof(AirlineReviewService)}.{nameof(this.DownLoadFeedbacks)}()",
                        $"Received {result.Count} Survey Models");
                }
                else
                {
                    // 400 and 401 throw specific exceptions; the 400 message assumes the id was
                    // missing from the request.
                    if (posted.StatusCode == HttpStatusCode.BadRequest)
                    {
                        throw new DormevelBadRequestException($"SurveyId was not specified in the request.");
                    }
                    if (posted.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new DormevelNotAuthorizedException(AppStrings.Error_User_NotAuthorized);
                    }

                    this.ProccessUnexpectedErrors(posted.Error);
                }
            }
            this.Logger.Debug($"{nameof(AirlineReviewService)}.{nameof(this.DownLoadFeedbacks)}({surveyId})", "Finished");
            return result.ToArray();
        }

        /// <summary>
        /// Sets ExternalID to null on each answer; ToArray forces the lambda to run, and a null
        /// array is left as it is.
        /// </summary>
        private void ResetExternalId(UserAnswer[] answers)
        {
            if (answers == null)
            {
                return;
            }
            answers = answers.Select(a =>
            {
                a.ExternalID = null;
                return a;
            }).ToArray();
        }

        /// <summary>
        /// Same pattern as ResetExternalId but clears Answer, which SendFeedback applies to every
        /// stat before posting.
        /// </summary>
        private void ResetAnswerModel(UserAnswer[] answers)
        {
            if (answers == null)
            {
                return;
            }
            answers = answers.Select(a =>
            {
                a.Answer = null;
                return a;
            }).ToArray();
        }
        #endregion
    }
}
