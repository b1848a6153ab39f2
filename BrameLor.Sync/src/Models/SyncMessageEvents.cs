/*
 * Shared static message events for publishing and subscribing to sync progress and changes to
 * stored weather data. Each event is a single instance named after its property, so publishers and
 * subscribers meet through these properties. A status change carries the city id with its new
 * status, while a removal carries only an int.
 */
using AppToolsV3.Commanding;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BrameLor.Sync.Models
{
    public static class SyncMessageEvents
    {
        public static MessageEvent<object, (int idCity, Enums.DatenStatus status)> DatenStatusChangedEvent { get; } = new MessageEvent<object, (int idCity, Enums.DatenStatus status)>(nameof(DatenStatusChangedEvent));
        public static MessageEvent<SyncController> SyncStartedEvent { get; } = new MessageEvent<SyncController>(nameof(SyncStartedEvent));
        public static MessageEvent<SyncController, SyncController.SyncResult> SyncDoneEvent { get; } = new MessageEvent<SyncController, SyncController.SyncResult>(nameof(SyncDoneEvent));

        public static MessageEvent<object, WeatherDataDto> WeatherDataAddedEvent { get; } = new MessageEvent<object, WeatherDataDto>(nameof(WeatherDataAddedEvent));
        public static MessageEvent<object, int> WeatherDataRemovedEvent { get; } = new MessageEvent<object, int>(nameof(WeatherDataRemovedEvent));
        public static MessageEvent<object, IEnumerable<WeatherDataDto>> WeatherDataUpdatedEvent { get; } = new MessageEvent<object, IEnumerable<WeatherDataDto>>(nameof(WeatherDataUpdatedEvent));
    }
}
