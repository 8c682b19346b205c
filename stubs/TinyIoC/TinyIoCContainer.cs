// Stand-in for the TinyIoC container (single-file IoC library, not served here): only the
// registration and resolution forms the app's Registrators and resolvers call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TinyIoC
{
	/// <summary>Named arguments handed to factory registrations.</summary>
	public sealed class NamedParameterOverloads : Dictionary<string, object>
	{
		public static NamedParameterOverloads Default => new NamedParameterOverloads();
	}

	public class TinyIoCResolutionException : Exception
	{
		public TinyIoCResolutionException(Type type, Exception inner = null)
			: base("Unable to resolve type: " + type.FullName, inner)
		{
		}
	}

	public sealed class TinyIoCContainer
	{
		public sealed class RegisterOptions
		{
			private readonly Registration _registration;

			internal RegisterOptions(Registration registration)
			{
				_registration = registration;
			}

			/// <summary>
			/// On a factory registration this stub then keeps the factory's first result for later
			/// resolves, whereas TinyIoC refuses to turn a delegate factory into a singleton and
			/// throws.
			/// </summary>
			public RegisterOptions AsSingleton()
			{
				_registration.Singleton = true;
				return this;
			}

			public RegisterOptions AsMultiInstance()
			{
				_registration.Singleton = false;
				_registration.Instance = null;
				return this;
			}
		}

		internal sealed class Registration
		{
			public Type Implementation;
			public Func<TinyIoCContainer, object> Factory;
			public bool Singleton;
			public object Instance;
		}

		private readonly Dictionary<Type, Registration> _registrations = new Dictionary<Type, Registration>();
		private readonly object _lock = new object();

		public static TinyIoCContainer Current { get; } = new TinyIoCContainer();

		/// <summary>Self registration of a concrete type; a new instance per resolve.</summary>
		public RegisterOptions Register<RegisterType>() where RegisterType : class
		{
			return Add(typeof(RegisterType), new Registration { Implementation = typeof(RegisterType) });
		}

		/// <summary>Interface to implementation; one shared instance unless AsMultiInstance.</summary>
		public RegisterOptions Register<RegisterType, RegisterImplementation>()
			where RegisterType : class
			where RegisterImplementation : class, RegisterType
		{
			// This stub marks the pair singleton whatever RegisterType is, while TinyIoC makes a
			// singleton the default only when RegisterType is an interface or abstract class and
			// builds a fresh instance per resolve for a concrete one.
			return Add(typeof(RegisterType), new Registration { Implementation = typeof(RegisterImplementation), Singleton = true });
		}

		public RegisterOptions Register<RegisterType>(RegisterType instance) where RegisterType : class
		{
			return Add(typeof(RegisterType), new Registration { Instance = instance, Singleton = true });
		}

		/// <summary>The factory runs on every resolve.</summary>
		public RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, NamedParameterOverloads, RegisterType> factory)
			where RegisterType : class
		{
			return Add(typeof(RegisterType), new Registration { Factory = c => factory(c, NamedParameterOverloads.Default) });
		}

		public ResolveType Resolve<ResolveType>() where ResolveType : class
		{
			return (ResolveType)Resolve(typeof(ResolveType));
		}

		public object Resolve(Type type)
		{
			Registration registration;
			lock (_lock)
			{
				_registrations.TryGetValue(type, out registration);
			}

			if (registration == null)
			{
				// Unregistered concrete classes are built on the spot, as TinyIoC does.
				if (!IsConstructible(type))
					throw new TinyIoCResolutionException(type);
				return Construct(type);
			}

			if (!registration.Singleton)
				return registration.Factory != null ? registration.Factory(this) : Construct(registration.Implementation);

			lock (registration)
			{
				return registration.Instance ?? (registration.Instance = registration.Factory != null
					? registration.Factory(this)
					: Construct(registration.Implementation));
			}
		}

		private RegisterOptions Add(Type type, Registration registration)
		{
			lock (_lock)
			{
				_registrations[type] = registration;
			}
			return new RegisterOptions(registration);
		}

		private static bool IsConstructible(Type type)
		{
			return type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type != typeof(string);
		}

		/// <summary>Uses the greediest public constructor whose parameters all resolve.</summary>
		private object Construct(Type type)
		{
			var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
				.OrderByDescending(c => c.GetParameters().Length);

			foreach (var constructor in constructors)
			{
				var parameters = constructor.GetParameters();
				var arguments = new object[parameters.Length];
				try
				{
					for (int i = 0; i < parameters.Length; i++)
						arguments[i] = Resolve(parameters[i].ParameterType);
				}
				catch (TinyIoCResolutionException)
				{
					continue;
				}

				return constructor.Invoke(arguments);
			}

			throw new TinyIoCResolutionException(type);
		}
	}
}
