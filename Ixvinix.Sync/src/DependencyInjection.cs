/*
 * Extension method that registers the sync pull and push pipelines and returns the same collection
 * so calls can chain.
 */
using Microsoft.Extensions.DependencyInjection;
using Ixvinix.Sync.Engine;

namespace Ixvinix.Sync;

public static class DependencyInjection {
  public static IServiceCollection AddIxvinixSync(this IServiceCollection services) {
    ArgumentNullException.ThrowIfNull(services);

    // Singletons, so every resolution within one container shares a single instance of each
    // pipeline.
    services.AddSingleton<PullPipeline>();
    services.AddSingleton<PushPipeline>();

    return services;
  }
}
