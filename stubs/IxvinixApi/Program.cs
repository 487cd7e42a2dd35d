// The stand-in for the Ixvinix API server, run as a program:
//   dotnet run --project stubs/IxvinixApi --urls http://127.0.0.1:5080
// It serves /api/v1/ (and the Google sign-in stand-in under /google/) from memory on the loopback
// address; everything is lost when it stops.
IxvinixApi.StandIn.Build(args).Run();
