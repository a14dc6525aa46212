-- First users and ULBs of a new site: no screen creates them. A password is kept as
-- iterations$salt$hash of PBKDF2 with SHA-256 (clsContant.hashPassword); see the README.
INSERT INTO ulb_master (ulb_code, ulb_name) VALUES
  ('ULB001', 'Bhubaneswar'),
  ('ULB002', 'Cuttack'),
  ('ULB003', 'Puri');

INSERT INTO user_master (user_id, name, role, password, email_id) VALUES
  ('admin', 'Administrator', 'Administrator', '100000$wqIV0TdG3UxLMRsvZxk4Bg==$u72z0b4kUEJM4kjJKzn/+2YtvpRjB/jd5KtD8tLWDTo=', 'admin@workplan.example'),
  ('cuttack', 'Cuttack', 'ULB', '100000$ZgxfWOW6Mu2cHKu4Oif4lw==$grTgRJQqDAoN9GOrknmbhE5+UYnj9wZ4nuGcLAlqCt0=', 'cuttack@workplan.example');
